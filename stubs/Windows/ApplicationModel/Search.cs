// Stand-in for the Windows Runtime: the search charm's pane; the host submits its queries.
using Windows.Foundation;
using Windows.UI.Xaml;

namespace Windows.ApplicationModel.Search
{
    public sealed class SearchPaneQuerySubmittedEventArgs
    {
        internal SearchPaneQuerySubmittedEventArgs(string queryText) { QueryText = queryText; }
        public string QueryText { get; private set; }
    }

    public sealed class SearchPane
    {
        private static SearchPane _current;
        private static Window _window;

        public event TypedEventHandler<SearchPane, SearchPaneQuerySubmittedEventArgs> QuerySubmitted;

        public static SearchPane GetForCurrentView()
        {
            if (_current == null || _window != Window.Current)
            {
                _current = new SearchPane();
                _window = Window.Current;
            }
            return _current;
        }

        /// <summary>Host side: the user submits a query in the pane while the app runs.</summary>
        public void SubmitQuery(string queryText)
        {
            Application.Invoke(() =>
            {
                if (QuerySubmitted != null)
                    QuerySubmitted(this, new SearchPaneQuerySubmittedEventArgs(queryText));
                return true;
            });
        }
    }
}
