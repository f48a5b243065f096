// Stand-in for the Windows Runtime: the share contract. The shell's side (a share request, a share
// target activation) is driven by the host through the public members marked as such.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage.Streams;
using Windows.UI.Xaml;

namespace Windows.ApplicationModel.DataTransfer
{
    public static class StandardDataFormats
    {
        public static string Text { get { return "Text"; } }
        public static string Bitmap { get { return "Bitmap"; } }
    }

    public class DataPackagePropertySet
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string ApplicationName { get; set; }
        public Uri ApplicationListingUri { get; set; }
        public RandomAccessStreamReference Thumbnail { get; set; }
    }

    public sealed class DataPackage
    {
        private readonly Dictionary<string, object> _formats = new Dictionary<string, object>();

        public DataPackage() { Properties = new DataPackagePropertySet(); }

        public DataPackagePropertySet Properties { get; private set; }

        public void SetText(string value) { _formats[StandardDataFormats.Text] = value; }

        public void SetBitmap(RandomAccessStreamReference value) { _formats[StandardDataFormats.Bitmap] = value; }

        public DataPackageView GetView() { return new DataPackageView(this, _formats); }
    }

    public sealed class DataPackageView
    {
        private readonly Dictionary<string, object> _formats;

        internal DataPackageView(DataPackage package, Dictionary<string, object> formats)
        {
            _formats = formats;
            Properties = package.Properties;
        }

        public IReadOnlyList<string> AvailableFormats { get { return new List<string>(_formats.Keys); } }

        public DataPackagePropertySet Properties { get; private set; }

        public IAsyncOperation<string> GetTextAsync() { return AsyncInfo.FromResult((string)_formats[StandardDataFormats.Text]); }

        public IAsyncOperation<RandomAccessStreamReference> GetBitmapAsync() { return AsyncInfo.FromResult((RandomAccessStreamReference)_formats[StandardDataFormats.Bitmap]); }
    }

    public sealed class DataRequestDeferral
    {
        private readonly TaskCompletionSource<bool> _completion = new TaskCompletionSource<bool>();
        internal Task Completion { get { return _completion.Task; } }
        public void Complete() { _completion.TrySetResult(true); }
    }

    public sealed class DataRequest
    {
        private readonly List<Task> _deferrals = new List<Task>();

        internal DataRequest() { Data = new DataPackage(); }

        public DataPackage Data { get; set; }

        /// <summary>Host side: the text the share pane shows when the app fails the request.</summary>
        public string FailureDisplayText { get; private set; }

        public void FailWithDisplayText(string value) { FailureDisplayText = value; }

        /// <summary>
        /// Unlike Windows, whose DataRequest carries a Deadline, this stub waits for every deferral
        /// without a time limit before the request comes back.
        /// </summary>
        public DataRequestDeferral GetDeferral()
        {
            var deferral = new DataRequestDeferral();
            _deferrals.Add(deferral.Completion);
            return deferral;
        }

        internal Task AllDeferralsCompleted { get { return Task.WhenAll(_deferrals); } }
    }

    public sealed class DataRequestedEventArgs
    {
        internal DataRequestedEventArgs(DataRequest request) { Request = request; }
        public DataRequest Request { get; private set; }
    }

    public sealed class DataTransferManager
    {
        private static DataTransferManager _current;
        private static Window _window;

        public event TypedEventHandler<DataTransferManager, DataRequestedEventArgs> DataRequested;

        public static DataTransferManager GetForCurrentView()
        {
            if (_current == null || _window != Window.Current)
            {
                _current = new DataTransferManager();
                _window = Window.Current;
            }
            return _current;
        }

        /// <summary>
        /// Host side: the user opens the share pane. DataRequested is raised on the UI thread and
        /// the request comes back once every deferral the app took is completed.
        /// </summary>
        public Task<DataRequest> RequestShareAsync()
        {
            var request = new DataRequest();
            Application.Invoke(() =>
            {
                if (DataRequested != null)
                    DataRequested(this, new DataRequestedEventArgs(request));
                return true;
            });
            return request.AllDeferralsCompleted.ContinueWith(t => request);
        }
    }
}

namespace Windows.ApplicationModel.DataTransfer.ShareTarget
{
    public sealed class ShareOperation
    {
        /// <summary>Host side: what another app shares with this one.</summary>
        public ShareOperation(DataPackage data) { Data = data.GetView(); }

        public DataPackageView Data { get; private set; }
    }
}
