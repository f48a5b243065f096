// Stand-in for the Windows Runtime: Windows.Foundation's asynchronous operations, carried by .NET tasks.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Windows.Foundation
{
    public enum AsyncStatus { Started = 0, Completed = 1, Canceled = 2, Error = 3 }

    public interface IAsyncInfo
    {
        uint Id { get; }
        AsyncStatus Status { get; }
        Exception ErrorCode { get; }
        void Cancel();
        void Close();
    }

    public delegate void AsyncActionCompletedHandler(IAsyncAction asyncInfo, AsyncStatus asyncStatus);
    public delegate void AsyncOperationCompletedHandler<TResult>(IAsyncOperation<TResult> asyncInfo, AsyncStatus asyncStatus);
    public delegate void AsyncOperationWithProgressCompletedHandler<TResult, TProgress>(IAsyncOperationWithProgress<TResult, TProgress> asyncInfo, AsyncStatus asyncStatus);
    public delegate void AsyncOperationProgressHandler<TResult, TProgress>(IAsyncOperationWithProgress<TResult, TProgress> asyncInfo, TProgress progressInfo);

    public interface IAsyncAction : IAsyncInfo
    {
        AsyncActionCompletedHandler Completed { get; set; }
        void GetResults();
    }

    public interface IAsyncOperation<TResult> : IAsyncInfo
    {
        AsyncOperationCompletedHandler<TResult> Completed { get; set; }
        TResult GetResults();
    }

    public interface IAsyncOperationWithProgress<TResult, TProgress> : IAsyncInfo
    {
        AsyncOperationWithProgressCompletedHandler<TResult, TProgress> Completed { get; set; }
        AsyncOperationProgressHandler<TResult, TProgress> Progress { get; set; }
        TResult GetResults();
    }

    /// <summary>
    /// One task-backed operation that serves as an action, an operation, or an operation with
    /// progress. Completed may be assigned once; when the task has already finished, the handler
    /// runs at once.
    /// </summary>
    internal sealed class TaskAsyncInfo<TResult, TProgress> : IAsyncAction, IAsyncOperation<TResult>, IAsyncOperationWithProgress<TResult, TProgress>
    {
        private readonly CancellationTokenSource _cancellation = new CancellationTokenSource();
        private readonly Task<TResult> _task;
        private Delegate _completed;
        private AsyncOperationProgressHandler<TResult, TProgress> _progress;

        public TaskAsyncInfo(Func<CancellationToken, IProgress<TProgress>, Task<TResult>> start)
        {
            _task = start(_cancellation.Token, new ProgressReporter(this));
        }

        public uint Id { get { return (uint)_task.Id; } }

        public AsyncStatus Status
        {
            get
            {
                if (!_task.IsCompleted) return AsyncStatus.Started;
                if (_task.IsCanceled) return AsyncStatus.Canceled;
                return _task.IsFaulted ? AsyncStatus.Error : AsyncStatus.Completed;
            }
        }

        public Exception ErrorCode { get { return _task.IsFaulted ? _task.Exception.InnerException : null; } }

        public void Cancel() { _cancellation.Cancel(); }

        /// <summary>
        /// Close does nothing in this stub; in Windows it ends the operation's lifetime, after
        /// which its other members may no longer be called.
        /// </summary>
        public void Close() { }

        public TResult GetResults()
        {
            if (Status != AsyncStatus.Completed)
                throw new InvalidOperationException("The operation has not completed.");
            return _task.Result;
        }

        void IAsyncAction.GetResults() { GetResults(); }

        private void SetCompleted(Delegate handler, Action<AsyncStatus> call)
        {
            if (_completed != null)
                throw new InvalidOperationException("Completed can be assigned only once.");
            _completed = handler;
            _task.ContinueWith(t => call(Status), TaskContinuationOptions.ExecuteSynchronously);
        }

        AsyncActionCompletedHandler IAsyncAction.Completed
        {
            get { return _completed as AsyncActionCompletedHandler; }
            set { SetCompleted(value, s => value(this, s)); }
        }

        AsyncOperationCompletedHandler<TResult> IAsyncOperation<TResult>.Completed
        {
            get { return _completed as AsyncOperationCompletedHandler<TResult>; }
            set { SetCompleted(value, s => value(this, s)); }
        }

        public AsyncOperationWithProgressCompletedHandler<TResult, TProgress> Completed
        {
            get { return _completed as AsyncOperationWithProgressCompletedHandler<TResult, TProgress>; }
            set { SetCompleted(value, s => value(this, s)); }
        }

        public AsyncOperationProgressHandler<TResult, TProgress> Progress
        {
            get { return _progress; }
            set { _progress = value; }
        }

        private sealed class ProgressReporter : IProgress<TProgress>
        {
            private readonly TaskAsyncInfo<TResult, TProgress> _owner;
            public ProgressReporter(TaskAsyncInfo<TResult, TProgress> owner) { _owner = owner; }

            public void Report(TProgress value)
            {
                var handler = _owner._progress;
                if (handler != null)
                    handler(_owner, value);
            }
        }
    }

    internal static class AsyncInfo
    {
        public static IAsyncAction RunAction(Func<CancellationToken, Task> start)
        {
            return new TaskAsyncInfo<bool, object>(async (token, progress) => { await start(token); return true; });
        }

        public static IAsyncOperation<TResult> Run<TResult>(Func<CancellationToken, Task<TResult>> start)
        {
            return new TaskAsyncInfo<TResult, object>((token, progress) => start(token));
        }

        public static IAsyncOperationWithProgress<TResult, TProgress> Run<TResult, TProgress>(Func<CancellationToken, IProgress<TProgress>, Task<TResult>> start)
        {
            return new TaskAsyncInfo<TResult, TProgress>(start);
        }

        public static IAsyncOperation<TResult> FromResult<TResult>(TResult result)
        {
            return Run(token => Task.FromResult(result));
        }

        public static IAsyncAction Completed()
        {
            return RunAction(token => Task.FromResult(true));
        }
    }
}
