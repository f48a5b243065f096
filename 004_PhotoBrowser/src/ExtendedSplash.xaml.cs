using PhotoBrowser.Services;
using PhotoBrowser.ViewModel;
using System;
using System.Linq;
using System.Threading;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.Foundation;
using Windows.Storage;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

// The Blank Page item template is documented at http://go.microsoft.com/fwlink/?LinkId=234238
#if WINDOWS_APP
using PhotoBrowser.Common;
#endif

namespace PhotoBrowser
{
    /// <summary>
    /// An empty page that can be used on its own or navigated to within a Frame.
    /// </summary>
    public sealed partial class ExtendedSplash : Page
    {
        private Frame rootFrame;
        private SynchronizationContext _uiContext;
        private string _activationTileId;
        private string _tileArguments;

        public ExtendedSplash(SplashScreen splashScreen, string activationTileID, string tileArguments)
        {
            this.InitializeComponent();
            _uiContext = SynchronizationContext.Current;
            _activationTileId = activationTileID;
            _tileArguments = tileArguments;
            // Listen for the splash screen being dismissed so we can
            // update the UI and move to the next screen
            if (splashScreen != null)
            {
                splashScreen.Dismissed += OnSplashScreenDismissed;
                Canvas.SetLeft(SplashScreenImage, splashScreen.ImageLocation.Left);
                Canvas.SetTop(SplashScreenImage, splashScreen.ImageLocation.Top);
                SplashScreenImage.Width = splashScreen.ImageLocation.Width;
                SplashScreenImage.Height = splashScreen.ImageLocation.Height;
                SplashScreenImage.Visibility = Visibility.Visible;
                ProgressContainer.Margin = new Thickness(0, splashScreen.ImageLocation.Top + splashScreen.ImageLocation.Height, 0, 0);
            }
            // Prepare the frame that will be used to navigate to the main application
            // once the user dismisses the splash screen
            rootFrame = new Frame();
            System.Diagnostics.Debug.WriteLine("Construction Thread ID: " + System.Environment.CurrentManagedThreadId);
        }

        private async void OnSplashScreenDismissed(SplashScreen sender, Object args)
        {
            // The splash screen has been dismissed so we now need to
            // move to the next page of the application and remove the
            // splash screen from the navigation stack so we don't come
            // back to it later
            System.Diagnostics.Debug.WriteLine("Dismissed Thread ID: " + System.Environment.CurrentManagedThreadId);
            _uiContext.Post(NavigateToNextPage, null);
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        private void NavigateToNextPage(object s)
        {
            System.Diagnostics.Debug.WriteLine("Dispatched Thread ID: " + System.Environment.CurrentManagedThreadId);
            Window.Current.Content = rootFrame;
            if (_tileArguments.StartsWith("category="))
            {
                var categories = ImageService.Current.GetCategories();
                var categoryName = _tileArguments.Substring(_tileArguments.IndexOf('=') + 1);
                System.Diagnostics.Debug.WriteLine("Activated with category: " + categoryName);

                var viewModel = new CategoryBrowserViewModel();
                foreach (var category in categories)
                {
                    viewModel.AllCategories.Add(category);
                    if (CategoryPinningService.Current.CategoryIsMatch(category, categoryName))
                        viewModel.Category = category;
                }
                rootFrame.Navigate(typeof(CategoryBrowserPage), viewModel);
            }
            else
            {
                rootFrame.Navigate(typeof(MainPage));
            }
        }
    }
}
