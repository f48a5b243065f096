using PhotoBrowser.Common;
using Windows.ApplicationModel.DataTransfer;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Animation;
using Windows.UI.Xaml.Navigation;

namespace PhotoBrowser {
    public sealed partial class SearchResultsPage : Common.LayoutAwarePage {
        /// <summary>
        /// The page markup creates this page through this parameterless constructor, so it has to
        /// stay public and take no arguments.
        /// </summary>
        public SearchResultsPage() {
        }
    }
}
