// Stand-in for the Windows Runtime: Windows.Storage over this machine's folders and files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage.Search;

namespace Windows.Storage
{
    public enum CreationCollisionOption { GenerateUniqueName = 0, ReplaceExisting = 1, FailIfExists = 2, OpenIfExists = 3 }

    public interface IStorageItem
    {
        string Name { get; }
        string Path { get; }
    }

    public sealed class StorageFile : IStorageItem
    {
        internal StorageFile(string path) { Path = path; }

        public string Path { get; private set; }
        public string Name { get { return global::System.IO.Path.GetFileName(Path); } }
        public string DisplayName { get { return global::System.IO.Path.GetFileNameWithoutExtension(Path); } }

        /// <summary>ms-appx:/// names a file in the folder the app runs from.</summary>
        public static IAsyncOperation<StorageFile> GetFileFromApplicationUriAsync(Uri uri)
        {
            return AsyncInfo.Run(token => Task.Run(() =>
            {
                var path = Windows.UI.Xaml.AppPackage.PathOf(uri);
                if (!File.Exists(path))
                    throw new FileNotFoundException("No file in the app's package at " + uri, path);
                return new StorageFile(path);
            }));
        }
    }

    public sealed class StorageFolder : IStorageItem
    {
        internal StorageFolder(string path) { Path = path; }

        public string Path { get; private set; }
        public string Name { get { return global::System.IO.Path.GetFileName(Path); } }

        public IAsyncOperation<IReadOnlyList<IStorageItem>> GetItemsAsync()
        {
            return AsyncInfo.Run(token => Task.Run(() => (IReadOnlyList<IStorageItem>)
                Directory.GetDirectories(Path).OrderBy(p => p).Select(p => (IStorageItem)new StorageFolder(p))
                    .Concat(Directory.GetFiles(Path).OrderBy(p => p).Select(p => new StorageFile(p))).ToList()));
        }

        public IAsyncOperation<StorageFolder> CreateFolderAsync(string desiredName, CreationCollisionOption options)
        {
            return AsyncInfo.Run(token => Task.Run(() =>
            {
                var path = Place(desiredName, options, Directory.Exists);
                // With ReplaceExisting, an existing folder keeps its contents in this stub,
                // whereas Windows replaces it with a new, empty folder.
                Directory.CreateDirectory(path);
                return new StorageFolder(path);
            }));
        }

        public IAsyncOperation<StorageFile> CreateFileAsync(string desiredName, CreationCollisionOption options)
        {
            return AsyncInfo.Run(token => Task.Run(() =>
            {
                var path = Place(desiredName, options, File.Exists);
                if (!File.Exists(path) || options == CreationCollisionOption.ReplaceExisting)
                    File.WriteAllBytes(path, new byte[0]);
                return new StorageFile(path);
            }));
        }

        /// <summary>
        /// Where a new item named desiredName goes: the name itself, or, when it is taken and a unique
        /// name is wanted, "name (2).ext", "name (3).ext" and so on.
        /// </summary>
        private string Place(string desiredName, CreationCollisionOption options, Func<string, bool> exists)
        {
            var path = global::System.IO.Path.Combine(Path, desiredName);
            if (!exists(path))
                return path;
            if (options == CreationCollisionOption.FailIfExists)
                throw new IOException(desiredName + " already exists.");
            if (options != CreationCollisionOption.GenerateUniqueName)
                return path;
            var stem = global::System.IO.Path.GetFileNameWithoutExtension(desiredName);
            var extension = global::System.IO.Path.GetExtension(desiredName);
            for (var n = 2; ; n++)
            {
                path = global::System.IO.Path.Combine(Path, stem + " (" + n + ")" + extension);
                if (!exists(path))
                    return path;
            }
        }

        public StorageItemQueryResult CreateItemQueryWithOptions(QueryOptions queryOptions)
        {
            return new StorageItemQueryResult(this, queryOptions);
        }
    }

    /// <summary>
    /// The libraries are folders of this machine under the user's home ($HOME), created when
    /// missing: Documents, Music, Downloads and RemovableDevices.
    /// </summary>
    public static class KnownFolders
    {
        public static StorageFolder DocumentsLibrary { get { return Under("Documents"); } }
        public static StorageFolder MusicLibrary { get { return Under("Music"); } }
        public static StorageFolder RemovableDevices { get { return Under("RemovableDevices"); } }

        internal static StorageFolder Under(string name)
        {
            var home = Environment.GetEnvironmentVariable("HOME") ?? Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            var path = global::System.IO.Path.Combine(home, name);
            // The folder is created when it is missing, and no capability is checked here; on
            // Windows, reading a library whose capability the app has not declared throws
            // UnauthorizedAccessException.
            Directory.CreateDirectory(path);
            return new StorageFolder(path);
        }
    }

    public static class FileIO
    {
        public static IAsyncAction AppendTextAsync(StorageFile file, string contents)
        {
            return AsyncInfo.RunAction(token => Task.Run(() => File.AppendAllText(file.Path, contents)));
        }
    }
}

namespace Windows.Storage.Search
{
    public enum CommonFileQuery { DefaultQuery = 0, OrderByName = 1, OrderByTitle = 2, OrderByMusicProperties = 3, OrderBySearchRank = 4, OrderByDate = 5 }

    public sealed class QueryOptions
    {
        public QueryOptions(CommonFileQuery query, IEnumerable<string> fileTypeFilter)
        {
            Query = query;
            FileTypeFilter = fileTypeFilter.ToList();
        }

        internal CommonFileQuery Query { get; private set; }
        public IList<string> FileTypeFilter { get; private set; }
    }

    /// <summary>
    /// The files of the filter's types in the folder and its subfolders; OrderByDate puts the newest
    /// first, any other query orders by name.
    /// </summary>
    public sealed class StorageItemQueryResult
    {
        private readonly StorageFolder _folder;
        private readonly QueryOptions _options;

        internal StorageItemQueryResult(StorageFolder folder, QueryOptions options)
        {
            _folder = folder;
            _options = options;
        }

        public IAsyncOperation<IReadOnlyList<IStorageItem>> GetItemsAsync()
        {
            return AsyncInfo.Run(token => Task.Run(() =>
            {
                var files = Directory.GetFiles(_folder.Path, "*", SearchOption.AllDirectories)
                    .Where(p => _options.FileTypeFilter.Count == 0 || _options.FileTypeFilter.Contains(Path.GetExtension(p), StringComparer.OrdinalIgnoreCase));
                var ordered = _options.Query == CommonFileQuery.OrderByDate
                    ? files.OrderByDescending(File.GetLastWriteTimeUtc)
                    : files.OrderBy(Path.GetFileName);
                return (IReadOnlyList<IStorageItem>)ordered.Select(p => (IStorageItem)new StorageFile(p)).ToList();
            }));
        }
    }
}
