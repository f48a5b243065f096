// Stand-in for the Windows Runtime: the app's single UI thread, as the shell runs it.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Windows.UI.Xaml
{
    /// <summary>
    /// A single-threaded synchronization context: whatever is posted to it runs, in order, on the
    /// thread that pumps it, so awaits on that thread resume there.
    /// </summary>
    internal sealed class UIThread : SynchronizationContext
    {
        private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();

        public UIThread() { Thread = Thread.CurrentThread; }

        public Thread Thread { get; private set; }

        public override void Post(SendOrPostCallback d, object state)
        {
            try { _queue.Add(() => d(state)); }
            catch (InvalidOperationException) { } // the app has exited
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Thread.CurrentThread == Thread) { d(state); return; }
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(s => { try { d(s); } catch (Exception e) { error = e; } finally { done.Set(); } }, state);
                done.Wait();
            }
            if (error != null)
                throw new InvalidOperationException("The UI thread's work failed.", error);
        }

        public override SynchronizationContext CreateCopy() { return this; }

        public void Run()
        {
            foreach (var work in _queue.GetConsumingEnumerable())
            {
                try { work(); }
                catch (Exception e) { Console.Error.WriteLine("Unhandled exception on the UI thread: " + e); }
            }
        }

        public void Exit() { _queue.CompleteAdding(); }
    }
}
