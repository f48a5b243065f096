// Stand-in for the Windows Runtime: the dispatcher of the stand-in's UI thread.
using System;
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;

namespace Windows.UI.Core
{
    public enum CoreDispatcherPriority { Low = -1, Normal = 0, High = 1 }

    public delegate void DispatchedHandler();

    public sealed class CoreDispatcher
    {
        private readonly SynchronizationContext _context;
        private readonly Thread _thread;

        internal CoreDispatcher(SynchronizationContext context, Thread thread)
        {
            _context = context;
            _thread = thread;
        }

        public bool HasThreadAccess { get { return Thread.CurrentThread == _thread; } }

        public IAsyncAction RunAsync(CoreDispatcherPriority priority, DispatchedHandler agileCallback)
        {
            return AsyncInfo.RunAction(token =>
            {
                var done = new TaskCompletionSource<bool>();
                // The priority is ignored in this stub: every callback is posted to the context in
                // call order, while Windows runs higher-priority work first.
                _context.Post(state =>
                {
                    try { agileCallback(); done.SetResult(true); }
                    catch (Exception e) { done.SetException(e); }
                }, null);
                return done.Task;
            });
        }
    }

    public sealed class WindowSizeChangedEventArgs
    {
        internal WindowSizeChangedEventArgs(Size size) { Size = size; }
        public Size Size { get; private set; }
    }
}
