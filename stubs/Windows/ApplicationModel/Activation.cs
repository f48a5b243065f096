// Stand-in for the Windows Runtime: activation, suspension and the splash screen.
using System;
using System.Threading;
using Windows.ApplicationModel.DataTransfer.ShareTarget;
using Windows.Foundation;

namespace Windows.ApplicationModel.Activation
{
    public enum ApplicationExecutionState { NotRunning = 0, Running = 1, Suspended = 2, Terminated = 3, ClosedByUser = 4 }

    public sealed class LaunchActivatedEventArgs
    {
        internal LaunchActivatedEventArgs(string arguments, string tileId, ApplicationExecutionState previousExecutionState, SplashScreen splashScreen)
        {
            Arguments = arguments;
            TileId = tileId;
            PreviousExecutionState = previousExecutionState;
            SplashScreen = splashScreen;
        }

        public string Arguments { get; private set; }
        public string TileId { get; private set; }
        public ApplicationExecutionState PreviousExecutionState { get; private set; }
        public SplashScreen SplashScreen { get; private set; }
    }

    public sealed class SearchActivatedEventArgs
    {
        internal SearchActivatedEventArgs(string queryText) { QueryText = queryText; }
        public string QueryText { get; private set; }
    }

    public sealed class ShareTargetActivatedEventArgs
    {
        internal ShareTargetActivatedEventArgs(ShareOperation shareOperation) { ShareOperation = shareOperation; }
        public ShareOperation ShareOperation { get; private set; }
    }

    public sealed class SplashScreen
    {
        internal SplashScreen()
        {
            // This stub always reports the same fixed rectangle, whatever the screen; in Windows,
            // ImageLocation gives where the system actually placed the splash image in the window.
            ImageLocation = new Rect(483, 234, 400, 300);
        }

        public Rect ImageLocation { get; private set; }

        public event TypedEventHandler<SplashScreen, object> Dismissed;

        internal void Dismiss()
        {
            var handler = Dismissed;
            if (handler != null)
                handler(this, null);
        }
    }
}

namespace Windows.ApplicationModel
{
    public sealed class SuspendingEventArgs
    {
        internal SuspendingEventArgs() { SuspendingOperation = new SuspendingOperation(); }
        public SuspendingOperation SuspendingOperation { get; private set; }
    }

    /// <summary>
    /// Unlike the Windows class, this operation has no Deadline, so a deferral taken here may stay
    /// open without any time limit.
    /// </summary>
    public sealed class SuspendingOperation
    {
        private int _pending;



        internal int DeferralsPending { get { return _pending; } }

        public SuspendingDeferral GetDeferral()
        {
            Interlocked.Increment(ref _pending);
            return new SuspendingDeferral(() => Interlocked.Decrement(ref _pending));
        }
    }

    public sealed class SuspendingDeferral
    {
        private Action _complete;
        internal SuspendingDeferral(Action complete) { _complete = complete; }

        public void Complete()
        {
            var complete = Interlocked.Exchange(ref _complete, null);
            if (complete != null) complete();
        }
    }
}

namespace Windows.Foundation
{
    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);
}
