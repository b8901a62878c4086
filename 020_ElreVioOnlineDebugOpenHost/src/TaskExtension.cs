/*
 * Lets a task be awaited so that its failure arrives as the AggregateException the task holds,
 * instead of as the first inner exception. The extension methods wrap a task in an awaiter that
 * forwards completion callbacks to the task's own awaiter but takes the result through Wait or
 * Result, both of which throw AggregateException. The commands rely on this to catch
 * AggregateException and filter out timeouts.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace ElreVio.OnlineDebugOpenHost
{
    internal static class TaskExtension
    {
        public static AggregatedExceptionAwaiter<T> WithAggregatedExceptions<T>(this Task<T> task)
        {
            if (task == null)
            {
                throw new ArgumentNullException(nameof(task));
            }

            return new AggregatedExceptionAwaiter<T>(task);
        }

        public static AggregatedExceptionAwaiter WithAggregatedExceptions(this Task task)
        {
            if (task == null)
            {
                throw new ArgumentNullException(nameof(task));
            }

            return new AggregatedExceptionAwaiter(task);
        }
    }

    public class AggregatedExceptionAwaiter : ICriticalNotifyCompletion
    {
        private readonly Task _task;

        internal AggregatedExceptionAwaiter(Task task) => _task = task;

        public bool IsCompleted => _task.GetAwaiter().IsCompleted;

        public void OnCompleted(Action continuation) => _task.GetAwaiter().OnCompleted(continuation);

        public void UnsafeOnCompleted(Action continuation) => _task.GetAwaiter().UnsafeOnCompleted(continuation);

        /// <summary>
        /// Wait rethrows faults and cancellation wrapped in AggregateException; the task has
        /// already completed when await calls this.
        /// </summary>
        public void GetResult() => _task.Wait();

        /// <summary>
        /// Returning itself lets the object be used directly in an await expression.
        /// </summary>
        public AggregatedExceptionAwaiter GetAwaiter() => this;
    }

    public class AggregatedExceptionAwaiter<T> : ICriticalNotifyCompletion
    {
        private readonly Task<T> _task;

        internal AggregatedExceptionAwaiter(Task<T> task) => _task = task;

        public bool IsCompleted => _task.GetAwaiter().IsCompleted;

        public void OnCompleted(Action continuation) => _task.GetAwaiter().OnCompleted(continuation);

        public void UnsafeOnCompleted(Action continuation) => _task.GetAwaiter().UnsafeOnCompleted(continuation);

        /// <summary>
        /// Result throws AggregateException on fault or cancellation, unlike the task's own
        /// awaiter.
        /// </summary>
        public T GetResult() => _task.Result;

        public AggregatedExceptionAwaiter<T> GetAwaiter() => this;
    }
}
