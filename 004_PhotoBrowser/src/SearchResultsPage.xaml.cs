/*
 * Shows search results for a query passed in through navigation. The page creates its own
 * SearchViewModel as binding context and hands it the query text. When a result is clicked, it
 * asks that model for a category-browser model and navigates there.
 */
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Storage;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using PhotoBrowser.Common;
using PhotoBrowser.ViewModel;
using PhotoBrowser.Model;

namespace PhotoBrowser
{
    /// <summary>
    /// This page displays search results when a global search is directed to this application.
    /// </summary>
    public sealed partial class SearchResultsPage : LayoutAwarePage
    {
        private SearchViewModel _vm;

        public SearchResultsPage()
        {
            this.InitializeComponent();

            // The view model exists before any navigation, so OnNavigatedTo can always assign to
            // it.
            _vm = new SearchViewModel();
            this.DataContext = _vm;
        }

        private void OnBackButtonClick(object sender, RoutedEventArgs e)
        {
            this.Frame.GoBack();
        }
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // The as-cast yields null when the parameter is absent or not a string, so QueryText
            // may be set to null.
            String queryText = e.Parameter as String;

            _vm.QueryText = queryText;
        }

        private void SearchResultsView_ItemClick(object sender, ItemClickEventArgs e)
        {
            Photo photo = e.ClickedItem as Photo;
            var vm = _vm.ConstructCategoryBrowserViewModel(photo);
            Frame.Navigate(typeof(CategoryBrowserPage), vm);
        }
    }
}
