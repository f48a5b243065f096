/*
 * Main page that builds its own MainViewModel once, in the constructor, and binds it as the
 * DataContext. It then asks that view model to load photos each time the page is navigated to.
 */
using PhotoBrowser.ViewModel;
using PhotoBrowser.Common;
using Windows.ApplicationModel.DataTransfer;
using Windows.Foundation;
using Windows.UI.Core;
using Windows.UI.Notifications;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

namespace PhotoBrowser {
    public sealed partial class MainPage : Common.LayoutAwarePage {
        private MainViewModel _vm;

        public MainPage() {
            this.InitializeComponent();

            // Creating the view model here, before any navigation, guarantees _vm is set when
            // OnNavigatedTo runs.
            _vm = new MainViewModel();
            this.DataContext = _vm;
        }

        /// <summary>
        /// Every visit reloads the categories, which also refreshes the live tiles.
        /// </summary>
        protected override void OnNavigatedTo(NavigationEventArgs e) {
            _vm.LoadPhotos();
        }
    }
}
