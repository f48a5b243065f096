// Stand-in for the Windows Runtime: Windows.Web.Syndication over HttpClient and
// System.ServiceModel.Syndication.
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using Windows.Foundation;

namespace Windows.Web.Syndication
{
    public struct RetrievalProgress
    {
        public uint BytesRetrieved;
        public uint TotalBytesToRetrieve;
    }

    public interface ISyndicationText
    {
        string Text { get; }
    }

    public sealed class SyndicationText : ISyndicationText
    {
        internal SyndicationText(string text) { Text = text; }
        public string Text { get; private set; }
        public override string ToString() { return Text; }
    }

    public sealed class SyndicationFeed
    {
        internal SyndicationFeed(global::System.ServiceModel.Syndication.SyndicationFeed feed)
        {
            // Only the title is carried over, whereas the Windows SyndicationFeed also exposes the
            // feed's items, links, authors and other fields.
            Title = new SyndicationText(feed.Title == null ? "" : feed.Title.Text);
        }

        public ISyndicationText Title { get; private set; }
    }

    public sealed class SyndicationClient
    {
        /// <summary>
        /// Downloads the feed, reporting the bytes received after every read, and parses it as RSS
        /// or Atom. Cancelling stops the download.
        /// </summary>
        public IAsyncOperationWithProgress<SyndicationFeed, RetrievalProgress> RetrieveFeedAsync(Uri uri)
        {
            return AsyncInfo.Run<SyndicationFeed, RetrievalProgress>((token, progress) => Task.Run(() => Retrieve(uri, token, progress), token));
        }

        private static async Task<SyndicationFeed> Retrieve(Uri uri, CancellationToken token, IProgress<RetrievalProgress> progress)
        {
            using (var client = new HttpClient())
            using (var response = await client.GetAsync(uri, HttpCompletionOption.ResponseHeadersRead, token))
            {
                response.EnsureSuccessStatusCode();
                var total = (uint)(response.Content.Headers.ContentLength ?? 0);
                var body = new MemoryStream();
                using (var stream = await response.Content.ReadAsStreamAsync())
                {
                    var buffer = new byte[4096];
                    int read;
                    while ((read = await stream.ReadAsync(buffer, 0, buffer.Length, token)) > 0)
                    {
                        body.Write(buffer, 0, read);
                        progress.Report(new RetrievalProgress { BytesRetrieved = (uint)body.Length, TotalBytesToRetrieve = total });
                        token.ThrowIfCancellationRequested();
                    }
                }
                body.Position = 0;
                using (var reader = XmlReader.Create(body))
                    return new SyndicationFeed(global::System.ServiceModel.Syndication.SyndicationFeed.Load(reader));
            }
        }
    }
}
