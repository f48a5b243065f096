// Stand-in for the Windows Runtime: the XAML application and the shell's side of its life cycle.
using System;
using System.Linq;
using System.Threading;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;

namespace Windows.UI.Xaml
{
    public delegate void ApplicationInitializationCallback(ApplicationInitializationCallbackParams p);

    public sealed class ApplicationInitializationCallbackParams
    {
        internal ApplicationInitializationCallbackParams() { }
    }

    public delegate void SuspendingEventHandler(object sender, SuspendingEventArgs e);

    public class Application
    {
        private static UIThread _uiThread;

        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public event SuspendingEventHandler Suspending;

        /// <summary>
        /// The launch arguments the shell hands to OnLaunched. When null, they are the command
        /// line's arguments joined by spaces ("" when there are none).
        /// </summary>
        public static string LaunchArguments { get; set; }

        /// <summary>
        /// Runs the UI thread on the calling thread: installs its synchronization context, creates
        /// the app through the callback, delivers the launch, and pumps until the app exits.
        /// </summary>
        public static void Start(ApplicationInitializationCallback callback)
        {
            var uiThread = new UIThread();
            SynchronizationContext.SetSynchronizationContext(uiThread);
            _uiThread = uiThread;
            Window.Current = new Window(uiThread);
            callback(new ApplicationInitializationCallbackParams());

            var app = Current;
            app.OnWindowCreated(new WindowCreatedEventArgs(Window.Current));
            var splashScreen = new SplashScreen();
            var arguments = LaunchArguments ?? string.Join(" ", Environment.GetCommandLineArgs().Skip(1));
            app.OnLaunched(new LaunchActivatedEventArgs(arguments, "App", ApplicationExecutionState.NotRunning, splashScreen));
            // The shell takes its splash screen down once the app has handled the launch.
            ThreadPool.QueueUserWorkItem(state => splashScreen.Dismiss());
            uiThread.Run();
        }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XamlLoader.Load(component, resourceLocator);
        }

        public void Exit()
        {
            _uiThread.Exit();
        }

        protected virtual void OnLaunched(LaunchActivatedEventArgs args) { }

        protected virtual void OnWindowCreated(WindowCreatedEventArgs args) { }

        protected virtual void OnSearchActivated(SearchActivatedEventArgs args) { }

        protected virtual void OnShareTargetActivated(ShareTargetActivatedEventArgs args) { }

        /// <summary>
        /// Runs a piece of the host's work on the UI thread and waits for it.
        /// </summary>
        public static T Invoke<T>(Func<T> work)
        {
            T result = default(T);
            _uiThread.Send(state => result = work(), null);
            return result;
        }

        /// <summary>
        /// The shell suspends the app: raises Suspending and tells whether every deferral taken
        /// was completed.
        /// </summary>
        public bool Suspend()
        {
            return Invoke(() =>
            {
                var args = new SuspendingEventArgs();
                if (Suspending != null)
                    Suspending(this, args);
                return args.SuspendingOperation.DeferralsPending == 0;
            });
        }

        /// <summary>
        /// The shell activates the app for a search, as when the user searches it from the
        /// search charm.
        /// </summary>
        public void ActivateForSearch(string queryText)
        {
            Invoke(() => { OnSearchActivated(new SearchActivatedEventArgs(queryText)); return true; });
        }

        /// <summary>
        /// The shell activates the app as a share target for the data another app shares.
        /// </summary>
        public void ActivateForShareTarget(Windows.ApplicationModel.DataTransfer.ShareTarget.ShareOperation shareOperation)
        {
            Invoke(() => { OnShareTargetActivated(new ShareTargetActivatedEventArgs(shareOperation)); return true; });
        }
    }

    public sealed class WindowCreatedEventArgs
    {
        internal WindowCreatedEventArgs(Window window) { Window = window; }
        public Window Window { get; private set; }
    }
}
