using Windows.ApplicationModel.Search;
using PhotoBrowser.ViewModel;
using GalaSoft.MvvmLight.Threading;
using PhotoBrowser.Common;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.Storage.Search;
using PhotoBrowser.Services;
using PhotoBrowser.Model;
using Windows.UI.Popups;

// The Grid App template is documented at http://go.microsoft.com/fwlink/?LinkId=234226

namespace PhotoBrowser
{
    /// <summary>
    /// Provides application-specific behavior to supplement the default Application class.
    /// </summary>
    public sealed partial class App : Application
    {
        /// <summary>
        /// Initializes the singleton application object.  This is the first line of authored code
        /// executed, and as such is the logical equivalent of main() or WinMain().
        /// </summary>
        public App()
        {
            this.InitializeComponent();
            this.Suspending += this.OnSuspending;
        }

        /// <summary>
        /// Invoked when the application is launched normally by the end user.  Other entry points
        /// will be used when the application is launched to open a specific file, to display
        /// search results, and so forth.
        /// </summary>
        /// <param name="args">Details about the launch request and process.</param>
        protected override void OnLaunched(LaunchActivatedEventArgs args)
        {
            // Do not repeat app initialization when already running, just ensure that
            // the window is active
            if (args.PreviousExecutionState != ApplicationExecutionState.Running)
            {
                // Only a fresh start shows the extended splash; when the app is already running,
                // its current content is kept and just reactivated. The tile id and arguments are
                // passed on so the page opened after the splash can depend on which tile launched
                // the app.
                var extendedSplash = new ExtendedSplash(args.SplashScreen, args.TileId, args.Arguments);
                Window.Current.Content = extendedSplash;
            }
            Window.Current.Activate();
            // Captures the UI thread's dispatcher for MVVM Light's DispatcherHelper. This runs on
            // every launch, including when the app was already running.
            DispatcherHelper.Initialize();
        }

        protected override void OnShareTargetActivated(ShareTargetActivatedEventArgs args)
        {
            // The share page replaces the whole window content with no Frame around it, so there
            // is no back stack to return to.
            var viewModel = new ShareTargetViewModel(args.ShareOperation);
            var page = new ShareTargetPage(viewModel);
            Window.Current.Content = page;
            // Ensure the current window is active
            Window.Current.Activate();
            DispatcherHelper.Initialize();
        }

        /// <summary>
        /// Invoked when application execution is being suspended.  Application state is saved
        /// without knowing whether the application will be terminated or resumed with the contents
        /// of memory still intact.
        /// </summary>
        /// <param name="sender">The source of the suspend event.</param>
        /// <param name="e">Details about the suspend request.</param>
        private void OnSuspending(object sender, SuspendingEventArgs e)
        {
            // The deferral is completed at once, so suspension goes ahead without saving any
            // state.
            var deferral = e.SuspendingOperation.GetDeferral();
            deferral.Complete();
        }

        protected override void OnWindowCreated(WindowCreatedEventArgs args)
        {
            base.OnWindowCreated(args);
            // The search pane belongs to the current view, so this handler covers queries
            // submitted while the app is already running.
            SearchPane.GetForCurrentView().QuerySubmitted += OnSearchQuerySubmitted;
        }

        private void OnSearchQuerySubmitted(SearchPane sender, SearchPaneQuerySubmittedEventArgs args)
        {
            // The content may be a page that is not a Frame, such as the splash or share page. In
            // that case a new frame replaces it, and whatever was showing is dropped.
            var rootFrame = Window.Current.Content as Frame;
            if (rootFrame == null)
            {
                rootFrame = new Frame();
            }
            rootFrame.Navigate(typeof (SearchResultsPage), args.QueryText);
            Window.Current.Content = rootFrame;
            Window.Current.Activate();
        }

        protected override async void OnSearchActivated(SearchActivatedEventArgs args)
        {
            var rootFrame = Window.Current.Content as Frame;
            if (rootFrame == null)
            {
                rootFrame = new Frame();
            }
            rootFrame.Navigate(typeof(SearchResultsPage), args.QueryText);
            Window.Current.Content = rootFrame;
            Window.Current.Activate();
            
        }
    }
}
