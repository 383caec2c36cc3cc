using System;

namespace Executors
{
    /// <summary>
    /// One submitted callable and the future it fills. The future is marked done whether the call
    /// returns or throws; a thrown exception comes back from GetResult wrapped in an
    /// ExecutionException.
    /// </summary>
    internal class WorkItem<T> : IWorkItem
    {
        private readonly ICallable<T> callable;
        private readonly Future<T> future;

        public WorkItem(ICallable<T> callable, Future<T> future)
        {
            this.callable = callable;
            this.future = future;
        }

        void IWorkItem.Execute()
        {
            try
            {
                future.SetResult(callable.Call());
            }
            catch (Exception e)
            {
                future.SetException(new ExecutionException(e));
            }
            finally
            {
                future.SetDone();
            }
        }

        void IWorkItem.Cancel(string reason)
        {
            future.SetException(new ExecutionException(new OperationCanceledException(reason)));
            future.SetDone();
        }
    }
}
