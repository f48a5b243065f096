// Stand-in for the Windows Runtime: the .NET extensions that make its operations awaitable and
// convert them to and from tasks.
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Windows.Foundation;

namespace System
{
    public static class WindowsRuntimeSystemExtensions
    {
        /// <summary>
        /// Only the plain overloads exist here; the real extensions also offer AsTask overloads
        /// that take a CancellationToken or an IProgress.
        /// </summary>
        public static Task AsTask(this IAsyncAction source)
        {
            var completion = new TaskCompletionSource<bool>();
            source.Completed = (info, status) => Finish(completion, info, status, () => { info.GetResults(); return true; });
            return completion.Task;
        }

        public static Task<TResult> AsTask<TResult>(this IAsyncOperation<TResult> source)
        {
            var completion = new TaskCompletionSource<TResult>();
            source.Completed = (info, status) => Finish(completion, info, status, info.GetResults);
            return completion.Task;
        }

        public static Task<TResult> AsTask<TResult, TProgress>(this IAsyncOperationWithProgress<TResult, TProgress> source)
        {
            var completion = new TaskCompletionSource<TResult>();
            source.Completed = (info, status) => Finish(completion, info, status, info.GetResults);
            return completion.Task;
        }

        private static void Finish<TResult>(TaskCompletionSource<TResult> completion, IAsyncInfo info, AsyncStatus status, Func<TResult> results)
        {
            if (status == AsyncStatus.Completed)
                completion.SetResult(results());
            else if (status == AsyncStatus.Canceled)
                completion.SetCanceled();
            else
                completion.SetException(info.ErrorCode);
        }

        public static TaskAwaiter GetAwaiter(this IAsyncAction source)
        {
            return source.AsTask().GetAwaiter();
        }

        public static TaskAwaiter<TResult> GetAwaiter<TResult>(this IAsyncOperation<TResult> source)
        {
            return source.AsTask().GetAwaiter();
        }

        public static TaskAwaiter<TResult> GetAwaiter<TResult, TProgress>(this IAsyncOperationWithProgress<TResult, TProgress> source)
        {
            return source.AsTask().GetAwaiter();
        }

        public static IAsyncOperation<TResult> AsAsyncOperation<TResult>(this Task<TResult> source)
        {
            return AsyncInfo.Run(token => source);
        }
    }
}
