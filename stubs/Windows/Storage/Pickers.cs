// Stand-in for the Windows Runtime: the file picker. Nobody is there to choose, so the choice comes
// from the disk: the newest file in the start location whose type is in the filter, none when
// nothing fits.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Windows.Foundation;

namespace Windows.Storage.Pickers
{
    public enum PickerViewMode { List = 0, Thumbnail = 1 }

    public enum PickerLocationId { DocumentsLibrary = 0, ComputerFolder = 1, Desktop = 2, Downloads = 3, HomeGroup = 4, MusicLibrary = 5, PicturesLibrary = 6, VideosLibrary = 7 }

    public sealed class FileOpenPicker
    {
        private readonly List<string> _fileTypeFilter = new List<string>();

        public PickerViewMode ViewMode { get; set; }
        public PickerLocationId SuggestedStartLocation { get; set; }
        public IList<string> FileTypeFilter { get { return _fileTypeFilter; } }

        public IAsyncOperation<StorageFile> PickSingleFileAsync()
        {
            var folder = KnownFolders.Under(SuggestedStartLocation.ToString().Replace("Library", ""));
            return AsyncInfo.Run(token => Task.Run(() =>
            {
                var newest = Directory.GetFiles(folder.Path)
                    .Where(p => _fileTypeFilter.Contains(Path.GetExtension(p), StringComparer.OrdinalIgnoreCase))
                    .OrderByDescending(File.GetLastWriteTimeUtc)
                    .FirstOrDefault();
                return newest == null ? null : new StorageFile(newest);
            }));
        }
    }
}
