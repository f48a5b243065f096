// Stand-in for the Windows Runtime: a message dialog shows its text on standard output, the
// stand-in's screen.
using System;
using Windows.Foundation;

namespace Windows.UI.Popups
{
    public interface IUICommand
    {
        string Label { get; }
    }

    public sealed class MessageDialog
    {
        private readonly string _content;

        public MessageDialog(string content) { _content = content; }

        public IAsyncOperation<IUICommand> ShowAsync()
        {
            Console.WriteLine(_content);
            return AsyncInfo.FromResult<IUICommand>(null);
        }
    }
}
