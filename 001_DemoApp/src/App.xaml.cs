/*
 * Starts the app and shows MainPage when it launches. Main passes App construction to
 * Application.Start. OnLaunched creates a Frame as the window content if there is none, navigates
 * it to MainPage when it is empty, then activates the window. Suspension takes a deferral and
 * completes it at once.
 */
using DemoApp.ViewModel;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace DemoApp
{
    public static class Program
    {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks", " 4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        static void Main(string[] args)
        {
            Windows.UI.Xaml.Application.Start((p) => new App());
        }
    }

    /// <summary>
    /// Provides application-specific behavior to supplement the default Application class.
    /// </summary>
    sealed partial class App : Application
    {
        public App()
        {
            this.InitializeComponent();
            this.Suspending += OnSuspending;
        }

        /// <summary>
        /// Puts a Frame in the window on the first launch, shows MainPage in it and activates the
        /// window.
        /// </summary>
        protected override void OnLaunched(LaunchActivatedEventArgs args)
        {
            Frame rootFrame = Window.Current.Content as Frame;

            // On a relaunch the existing frame is reused, so its navigation history is kept.
            if (rootFrame == null)
            {
                rootFrame = new Frame();
                Window.Current.Content = rootFrame;
            }

            // Navigation runs only when the frame is empty, so a page that is already shown stays.
            if (rootFrame.Content == null)
            {
                // The launch arguments become MainPage's navigation parameter.
                if (!rootFrame.Navigate(typeof(MainPage), args.Arguments))
                {
                    throw new System.Exception("Failed to create initial page");
                }
            }

            Window.Current.Activate();
        }

        private void OnSuspending(object sender, SuspendingEventArgs e)
        {
            var deferral = e.SuspendingOperation.GetDeferral();
            // Completing right away means no work runs between taking and releasing the deferral.
            deferral.Complete();
        }
    }
}
