/*
 * Chooses a display template by each item's runtime type: StorageFile items get FileTemplate and
 * StorageFolder items get FolderTemplate. Anything else, including null, falls back to the base
 * selector.
 */
using Windows.Storage;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace DemoApp.Selectors
{
    public class StorageItemDataTemplateSelector : DataTemplateSelector
    {
        private DataTemplate _fileTemplate;

        public DataTemplate FileTemplate
        {
            get { return _fileTemplate; }
            set { _fileTemplate = value; }
        }

        private DataTemplate _folderTemplate;

        public DataTemplate FolderTemplate
        {
            get { return _folderTemplate; }
            set { _folderTemplate = value; }
        }

        /// <summary>
        /// Both templates are plain properties set from XAML; an unset one yields null for matching
        /// items.
        /// </summary>
        protected override DataTemplate SelectTemplateCore(object item, DependencyObject container)
        {
            if (item is StorageFile)
                return this.FileTemplate;
            else if (item is StorageFolder)
                return this.FolderTemplate;
            else
                return base.SelectTemplateCore(item, container);
        }
    }
}
