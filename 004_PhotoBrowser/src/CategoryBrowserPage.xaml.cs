using PhotoBrowser.ViewModel;
using PhotoBrowser.Common;
using Windows.ApplicationModel.DataTransfer;
using Windows.Foundation;
using Windows.UI.Notifications;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

namespace PhotoBrowser {
    public sealed partial class CategoryBrowserPage : Common.LayoutAwarePage {
        private CategoryBrowserViewModel _vm;

        public CategoryBrowserPage() {
            this.InitializeComponent();
        }

        /// <summary>
        /// The view model comes ready as the navigation parameter. The page offers its photo to
        /// the share charm only while it is shown.
        /// </summary>
        protected override void OnNavigatedTo(NavigationEventArgs e) {
            _vm = (CategoryBrowserViewModel)e.Parameter;
            this.DataContext = _vm;
            _vm.RegisterForDataTransfer();
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e) {
            _vm.DeregisterForDataTransfer();
        }
    }
}
