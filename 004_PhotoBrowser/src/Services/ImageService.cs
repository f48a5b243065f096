/*
 * Serves a fixed set of bundled pictures and their categories through one lazily created shared
 * instance. The first GetPhotos call builds the photo list from pairs of file name and category.
 * Later calls return that same list, so removals and property changes on its photos persist.
 * Categories are regrouped from that list on each call, and the stream methods open a photo's
 * packaged image or thumbnail file.
 */
using GalaSoft.MvvmLight.Ioc;
using PhotoBrowser.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.Storage.Streams;

namespace PhotoBrowser.Services
{
    public class ImageService
    {
        private static ImageService _current;
        public static ImageService Current
        {
            get {
                if (_current == null)
                    _current = new ImageService();
                return _current;
            }
        }

        private List<Photo> _photos;

        public IList<Photo> GetPhotos()
        {
            if (_photos == null)
            {
                string[] strings = 
                {
                    "Autumn Trees 2007.jpg", "Nature",
                    "Beetle on Azalea.jpg", "Nature",
                    "Blue Marbles Render.jpg", "Computer Graphics",
                    "Christmas Silver Blue Glitter Poinsettias.png", "Christmas",
                    "Christmas Tree Butterfly Fruit.jpg", "Christmas",
                    "Christmas Under the Sea Tree Purple.jpg", "Christmas",
                    "Cucumber Beetle on Pumpkin.jpg", "Nature",
                    "Fall Crisp Blue Lake.png", "Nature",
                    "MFOS Synth Board 2.png", "Electronics",
                    "MMID 302 Union Bridge Dec 15, 2004.png", "Trains",
                    "Nebula.jpg", "Computer Graphics",
                    "Plasma Chamber.jpg", "Computer Graphics",
                    "Shadowed Pumpkin.jpg", "Nature",
                    "Synth Background.jpg", "Electronics",
                    "Synth Panel.jpg", "Electronics"
                };
                this._photos = new List<Photo>();
                // The array alternates file name and category, so stepping by two reads one pair
                // per photo.
                for (int i = 0; i < strings.Length; i += 2)
                {
                    string fileName = strings[i];
                    string category = strings[i + 1];
                    string displayName = fileName.Substring(0, fileName.LastIndexOf('.'));
                    string root = "ms-appx:///Pictures/";
                    this._photos.Add(new Photo() {
                        ImageUri = new Uri(root + fileName),
                        DisplayName = displayName,
                        ThumbnailUri = new Uri(root + "thumbnail_" + displayName + ".jpg"),
                        Category = category,
                        LikesCount = 9001
                    });
                }
            }
            return this._photos;
        }

        public void RemoveImagesWithCategory(string category)
        {
            // Does nothing if GetPhotos has never run; a later GetPhotos call would then build the
            // full list.
            if (_photos != null)
                _photos.RemoveAll(s => s.Category == category);
        }

        public Task<int> DoLongRunningInitializationAsync()
        {
            // Resolves to 42 after a five-second delay without touching any state.
            return Task.Delay(5000).ContinueWith(t => 42);
        }

        public IList<PhotoCategory> GetCategories()
        {
            var photos = GetPhotos();
            // Groups keep the order in which each category first appears: Nature, Computer
            // Graphics, Christmas, Electronics, Trains.
            return photos.GroupBy(p => p.Category).Select(p => new PhotoCategory() { Category = p.Key, Photos = p.ToList() }).ToList();
        }

        public async Task<RandomAccessStreamReference> GetFileStreamFromPhotoAsync(Photo photo)
        {
            // Resolves the ms-appx URI to a packaged file, and if that file is missing the awaited
            // call fails.
            var file = await StorageFile.GetFileFromApplicationUriAsync(photo.ImageUri);
            return RandomAccessStreamReference.CreateFromFile(file);
        }

        public async Task<RandomAccessStreamReference> GetThumbnailStreamFromPhotoAsync(Photo photo)
        {
            var file = await StorageFile.GetFileFromApplicationUriAsync(photo.ThumbnailUri);
            return RandomAccessStreamReference.CreateFromFile(file);
        }

    }
}
