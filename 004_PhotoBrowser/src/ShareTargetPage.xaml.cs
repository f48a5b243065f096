/*
 * Page for the share-target flow. It has no parameterless constructor, so callers must construct
 * it with an already built ShareTargetViewModel, which it binds as its DataContext.
 */
using PhotoBrowser.ViewModel;
using Windows.ApplicationModel.DataTransfer.ShareTarget;
using Windows.Foundation;
using Windows.Storage.Streams;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Navigation;
using PhotoBrowser.Common;

namespace PhotoBrowser {
    public sealed partial class ShareTargetPage : Page {
        public ShareTargetPage(ShareTargetViewModel viewModel) {
            this.InitializeComponent();
            this.DataContext = viewModel;
        }
    }
}
