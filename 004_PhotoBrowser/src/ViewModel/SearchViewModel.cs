/*
 * Filters photos by a text query and builds a category browser for a chosen result. Every
 * assignment to QueryText recomputes SearchResults from ImageService's full photo list.
 * ConstructCategoryBrowserViewModel loads all categories into a new CategoryBrowserViewModel and
 * points it at the photo's category and the photo itself.
 */
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using PhotoBrowser.Model;
using PhotoBrowser.Services;

namespace PhotoBrowser.ViewModel
{
    public class SearchViewModel : ViewModelBase
    {
        private IEnumerable<Photo> _searchResults;
        public IEnumerable<Photo> SearchResults
        {
            get { return this._searchResults; }
            private set { Set(() => this.SearchResults, ref this._searchResults, value); }
        }

        private string _queryText;
        public string QueryText
        {
            get { return this._queryText; }
            set
            {
                Set(() => this.QueryText, ref this._queryText, value);
                UpdateSearchResults();
            }
        }

        private void UpdateSearchResults()
        {
            IList<Photo> photos = ImageService.Current.GetPhotos();
            // A null or empty query shows every photo.
            if (string.IsNullOrEmpty(this.QueryText))
                this.SearchResults = photos;
            else
            {
                // The match is case-insensitive on display name or category name, so "sun" matches
                // "Sunset". The Where is lazy and runs when the results are enumerated.
                string query = this.QueryText.ToLower();
                this.SearchResults = photos.Where(p => p.DisplayName.ToLower().Contains(query) || p.Category.ToLower().Contains(query));
            }
        }

        public CategoryBrowserViewModel ConstructCategoryBrowserViewModel(Photo photo)
        {
            var browserVM = new CategoryBrowserViewModel();
            foreach (var cat in ImageService.Current.GetCategories())
            {
                browserVM.AllCategories.Add(cat);
            }

            // Category is set first because its setter selects that category's first photo; the
            // next line then overrides this with the searched photo. If no category name matches,
            // Category ends up null.
            browserVM.Category = browserVM.AllCategories.FirstOrDefault(c => c.Category == photo.Category);
            browserVM.SelectedPhoto = photo;

            return browserVM;
        }
    }
}
