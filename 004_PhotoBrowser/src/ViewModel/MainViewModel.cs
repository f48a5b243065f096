/*
 * Keeps an observable list of photo categories that LoadPhotos refills from ImageService, then
 * hands the same list to both the square and the wide live-tile updates.
 */
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;
using PhotoBrowser.Model;
using PhotoBrowser.Services;
using System.Collections.Generic;

namespace PhotoBrowser.ViewModel
{
    public class MainViewModel : ViewModelBase
    {
        private ObservableCollection<PhotoCategory> _photos = new ObservableCollection<PhotoCategory>();

        public ObservableCollection<PhotoCategory> Photos
        {
            get { return this._photos; }
        }

        public void LoadPhotos()
        {
            IList<PhotoCategory> categories = ImageService.Current.GetCategories();
            // The collection is cleared and refilled in place rather than replaced, since Photos
            // has no setter and bindings keep the same instance.
            this.Photos.Clear();
            foreach (PhotoCategory photoCat in categories)
            {
                this.Photos.Add(photoCat);
            }

            //Update Live Tile
            TileNotificationService.Current.CreateSimpleSquareTileNotifications(this.Photos);
            TileNotificationService.Current.CreateWideTileNotifications(this.Photos);
        }
    }
}
