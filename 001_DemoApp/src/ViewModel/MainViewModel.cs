using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.Storage.Search;

namespace DemoApp.ViewModel
{
    /// <summary>
    /// ChildItems is one collection for the object's lifetime and is cleared and refilled in place,
    /// so bindings to it never need re-setting.
    /// </summary>
    public class MainViewModel : INotifyPropertyChanged
    {
        #region Fields
        private ObservableCollection<IStorageItem> _childItems = new ObservableCollection<IStorageItem>();
        #endregion Fields

        #region Properties
        public ObservableCollection<IStorageItem> ChildItems
        {
            get { return _childItems; }
        }

        public StorageFolder CurrentFolder
        {
            get { return _currentFolder; }
            set
            {
                _currentFolder = value;
                // Listeners hear about the new folder before the item list refreshes, since the
                // refresh completes later, after an await.
                NotifyPropertyChanged("CurrentFolder");
                UpdateChildrenWithQuery();
            }
        }
        #endregion Properties

        #region Load Methods

        // query the current folder using a QueryOption instance.
        // The StorageItemQueryResult instance caches the query and reuses the same
        // results without making another trip to disk when multiple calls to GetItemsAsync
        // are made. This is preferred for calls like DataTemplateSelector which can get called
        // multiple times for a single data collection.
        private async void UpdateChildrenWithQuery()
        {
            var searchCriteria = CommonFileQuery.OrderByDate;
            // Extensions carry the leading dot. Only these three types are returned.
            IEnumerable<string> fileTypeFilter = new[] { ".satxt", ".docx", ".txt" };

            QueryOptions queryOption = new QueryOptions(searchCriteria, fileTypeFilter);

            StorageItemQueryResult queryResult =
                CurrentFolder.CreateItemQueryWithOptions(queryOption);

            IReadOnlyList<IStorageItem> items = await queryResult.GetItemsAsync();

            // Clearing after the await keeps the old items visible until new results arrive.
            ChildItems.Clear();

            // Items are added one at a time, each raising its own change notification, in the
            // order the query returned them.
            foreach (var item in items)
            {
                ChildItems.Add(item);
            }
        }

        // retrieve items from the current folder
        private async void UpdateChildren()
        {
            IReadOnlyList<IStorageItem> items = await CurrentFolder.GetItemsAsync();

            ChildItems.Clear();

            foreach (var item in items)
            {
                ChildItems.Add(item);
            }
        }

        public void LoadDocumentsLibrary()
        {
            CurrentFolder = Windows.Storage.KnownFolders.DocumentsLibrary;
        }

        public void LoadMusicLibrary()
        {
            CurrentFolder = Windows.Storage.KnownFolders.MusicLibrary;
        }

        public void LoadRemovableDevices()
        {
            CurrentFolder = Windows.Storage.KnownFolders.RemovableDevices;
        }


        #endregion Load Methods 

        #region Create Methods

        // Create Folders and Files helper methods
        public async Task<StorageFile> CreateFile(string subFolderName, string fileName)
        {
            // Callers get null when no location has been loaded yet and must check for it.
            if (CurrentFolder == null)
                return null;

            // create new folder (Open if already exists)
            StorageFolder subFolder = await CurrentFolder.CreateFolderAsync(subFolderName, CreationCollisionOption.OpenIfExists);

            // create a new empty file
            StorageFile file = await subFolder.CreateFileAsync(fileName, CreationCollisionOption.GenerateUniqueName);

            return file;
        }
        #endregion Create Methods


        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String propertyName)
        {
            // PropertyChanged is null when nothing has subscribed.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion INotifyPropertyChanged

        #region Fields
        // current folder accessible via MainViewModel.CurrentFolder
        StorageFolder _currentFolder;
        #endregion Fields
    }
}
