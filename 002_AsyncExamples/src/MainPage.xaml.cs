/*
 * Runs, on each navigation to the page, one of several alternative ways of downloading a
 * syndication feed or a web page and writing the result to the debug output. The approaches are
 * `await`, WinRT `Completed`/`Progress` delegates, `Task.ContinueWith` chains, cancellation by
 * byte count or by timer, and conversion between WinRT async operations and .NET tasks. The
 * methods share no fields. Each method builds its own client and URI and reports only through
 * `Debug.WriteLine`.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Windows.Web.Syndication;
using System.Net.Http;

// The Blank Page item template is documented at http://go.microsoft.com/fwlink/?LinkId=402352&clcid=0x409

namespace AsyncExamples
{
    /// <summary>
    /// An empty page that can be used on its own or navigated to within a Frame.
    /// </summary>
    public sealed partial class MainPage : Page
    {
        public MainPage()
        {
            this.InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
           // This call only starts the request and returns at once. Navigation is not held up, and
           // the download's output appears later from a continuation.
           LoadHttpUsingLongFormWithCancel();
        }

        /// <summary>
        /// `async void` gives callers nothing to await. An exception thrown after an `await` here,
        /// such as a failed retrieval, is raised on the synchronization context instead of reaching
        /// a caller.
        /// </summary>
        private async void LoadFeedUsingAwait()
        {
            var client = new SyndicationClient();
            var uri = new Uri("http://feeds.feedburner.com/SampleAuthor");

            IAsyncOperationWithProgress<SyndicationFeed, RetrievalProgress>
                feedRetrieverOperation = client.RetrieveFeedAsync(uri);

            // Awaiting the WinRT operation directly yields its `SyndicationFeed` result. Progress
            // reports are ignored.
            var result = await feedRetrieverOperation;

            Debug.WriteLine(result.Title.Text);
        }

        private async void LoadHttpWithAwait()
        {
            var client = new HttpClient();
            var uri = new Uri("http://www.sample-blog.example");

            // Two awaits run in sequence. The first gives the response message, and the second
            // reads its body as a string.
            var response = await client.GetAsync(uri);

            var content = await response.Content.ReadAsStringAsync();

            Debug.WriteLine(content);
        }

        private void LoadFeedUsingLongForm()
        {
            // Create the object which will do the work.
            var client = new SyndicationClient();

            // Create the URI which we will download.
            var uri = new Uri("http://feeds.feedburner.com/SampleAuthor");

            // Start the async operation.
            IAsyncOperationWithProgress
                <SyndicationFeed, RetrievalProgress> feedRetrieverOperation
                    = client.RetrieveFeedAsync(uri);

            feedRetrieverOperation.Completed =
                delegate(
                    IAsyncOperationWithProgress<SyndicationFeed, RetrievalProgress> info, 
                    AsyncStatus status)
            {
                // `GetResults` is called only in the `Completed` branch, the one status where a
                // result exists. For `Error`, `ErrorCode` holds the exception whose message is
                // logged.
                switch (status)
                {
                    case AsyncStatus.Canceled:
                        Debug.WriteLine("Operation was canceled");
                        break;
                    case AsyncStatus.Completed:
                        Debug.WriteLine("Operation was completed");
                        var feed = info.GetResults();
                        Debug.WriteLine(feed.Title.Text);
                        break;
                    case AsyncStatus.Error:
                        Debug.WriteLine("Operation had an error:");
                        Debug.WriteLine(info.ErrorCode.Message);
                        break;
                }
            };

            feedRetrieverOperation.Progress = 
                 delegate(
                    IAsyncOperationWithProgress<SyndicationFeed, RetrievalProgress> info, 
                    RetrievalProgress progress)
            {
                // The float cast avoids integer division, which would print 0 until the download
                // ends. For example, 2500 of 10000 bytes gives 0.25, shown by the P format as
                // 25.00 %. An unknown total of 0 gives Infinity, or NaN when both values are 0.
                Debug.WriteLine(String.Format("{0}/{1} bytes {2:P}", progress.BytesRetrieved,
                    progress.TotalBytesToRetrieve, ((float)progress.BytesRetrieved / progress.TotalBytesToRetrieve)));

            };
        }

        private void LoadHttpUsingLongForm()
        {
            var client = new HttpClient();

            var uri = new Uri("http://www.sample-blog.example");

            // The continuation runs once `GetAsync` finishes in any state, by default on a
            // thread-pool thread, which is why it only writes debug output. `t.Result` does not
            // block there because the task is already complete.
            client.GetAsync(uri).ContinueWith(
                (t) =>
                {
                    var response = t.Result;
                    response.Content.ReadAsStringAsync().ContinueWith(
                        (t2) =>
                        {
                            Debug.WriteLine(t2.Result);
                        }
                    );
                }
            );
        }

        private void LoadHttpUsingLongForm2()
        {
            var client = new HttpClient();
            var uri = new Uri("http://www.sample-blog.example");

            client.GetAsync(uri).ContinueWith(
             (t) =>
             {
                 // Returning the inner `ContinueWith` task makes the outer continuation a
                 // `Task<Task>`. Nothing unwraps or waits on it, so the two steps still just run
                 // one after the other.
                 return t.Result.Content.ReadAsStringAsync().ContinueWith(
                     (t2) => Debug.WriteLine(t2.Result)
                     );
             }
         );
        }

        private void LoadFeedUsingLongFormWithCancel()
        {
            var client = new SyndicationClient();

            var uri = new Uri("http://www.sample-blog.example/blog/rss.aspx");

            IAsyncOperationWithProgress
                <SyndicationFeed, RetrievalProgress> feedRetrieverOperation
                    = client.RetrieveFeedAsync(uri);

            feedRetrieverOperation.Completed =
                delegate(
                    IAsyncOperationWithProgress<SyndicationFeed, RetrievalProgress> info,
                    AsyncStatus status)
            {
                switch (status)
                {
                    case AsyncStatus.Canceled:
                        Debug.WriteLine("Operation was canceled");
                        break;
                    case AsyncStatus.Completed:
                        Debug.WriteLine("Operation was completed");
                        var feed = info.GetResults();
                        Debug.WriteLine(feed.Title.Text);
                        break;
                    case AsyncStatus.Error:
                        Debug.WriteLine("Operation had an error:");
                        Debug.WriteLine(info.ErrorCode.Message);
                        break;
                }
            };

            // The closure captures this local, so every `Progress` callback shares it. As a
            // result, `Cancel` is issued no more than once even though progress keeps being
            // reported.
            bool alreadyCancelled = false;

            feedRetrieverOperation.Progress =
                 delegate(
                    IAsyncOperationWithProgress<SyndicationFeed, RetrievalProgress> info,
                    RetrievalProgress progress)
            {
                Debug.WriteLine(String.Format("{0}/{1} bytes {2:P}", progress.BytesRetrieved,
                    progress.TotalBytesToRetrieve, ((float)progress.BytesRetrieved / progress.TotalBytesToRetrieve)));

                if (!alreadyCancelled)
                {
                    // For example, with reports at 4096 and 8192 bytes, the cancel happens on the
                    // 8192 report. The `Completed` handler then takes its `Canceled` branch,
                    // unless the operation had already finished.
                    if (progress.BytesRetrieved > 5000)
                    {
                        info.Cancel();
                        alreadyCancelled = true;
                    }
                }
            };
        }

        private void LoadHttpUsingLongFormWithCancel()
        {
            var client = new HttpClient();

            var uri = new Uri("http://www.sample-blog.example");

            // The token is passed into `GetAsync`, and the source keeps the power to cancel it.
            // Cancelling later through `source` ends the request.
            var source = new System.Threading.CancellationTokenSource();
            var cancelToken = source.Token;

            client.GetAsync(uri, cancelToken).ContinueWith(
                (t) =>
                {
                    // The request is over, so the client can go.
                    client.Dispose();
                    // A cancelled or failed request leaves the antecedent in the Canceled or Faulted
                    // state, so these checks must come before t.Result, which would throw.
                    if (t.IsCanceled)
                        Debug.WriteLine("Download was cancelled");
                    else if (t.IsFaulted)
                        Debug.WriteLine("Download failed: " + t.Exception.GetBaseException().Message);
                    else
                        t.Result.Content.ReadAsStringAsync().ContinueWith(
                            (t2) =>
                            {
                                Debug.WriteLine(t2.Result);
                            }
                        );
                }
            );

            // The timer starts only after the request is under way. Any request still running 5
            // milliseconds later is cancelled, and the continuation above then takes its
            // `IsCanceled` branch.
            source.CancelAfter(5);
        }

        private void ConvertWinRTToTask()
        {
            var client = new SyndicationClient();

            var uri = new Uri("http://feeds.feedburner.com/SampleAuthor");

            // `AsTask` turns the WinRT operation into a `Task<SyndicationFeed>` so `ContinueWith`
            // can be used. Progress reports are not surfaced through the task.
            var task = client.RetrieveFeedAsync(uri).AsTask();

            task.ContinueWith((t) =>
            {
                // The canceled and faulted checks come first because reading `t.Result` on such a
                // task throws instead of returning the feed.
                if (t.IsCanceled)
                    Debug.WriteLine("Feed retrieval was cancelled");
                else if (t.IsFaulted)
                    Debug.WriteLine("Feed retrieval failed: " + t.Exception.GetBaseException().Message);
                else
                    Debug.WriteLine(t.Result.Title.Text);
            });
        }

        private void ConvertTaskToWinRT()
        {
            var client = new HttpClient();

            var uri = new Uri("http://www.sample-blog.example");

            // `AsAsyncOperation` wraps the .NET task as a WinRT `IAsyncOperation`, so the same
            // `Completed` delegate pattern used for `SyndicationClient` applies to an `HttpClient`
            // request.
            var task = client.GetAsync(uri).AsAsyncOperation<HttpResponseMessage>();

            task.Completed =
                delegate(
                    IAsyncOperation<HttpResponseMessage> info,
                    AsyncStatus status)
                {
                    // Only the outcome is logged here. The `HttpResponseMessage` available through
                    // `GetResults` is not read in any branch.
                    switch (status)
                    {
                        case AsyncStatus.Canceled:
                            Debug.WriteLine("Operation was canceled");
                            break;
                        case AsyncStatus.Completed:
                            Debug.WriteLine("Operation was completed");
                            break;
                        case AsyncStatus.Error:
                            Debug.WriteLine("Operation had an error:");
                            Debug.WriteLine(info.ErrorCode.Message);
                            break;
                    }
                };

        }
    }

}
