namespace Executors
{
    /// <summary>
    /// Runs submitted callables; each Submit hands back the Future that receives the result.
    /// </summary>
    public interface IExecutor
    {
        Future<T> Submit<T>(ICallable<T> callable);
        bool IsShutdown();
        void Shutdown();
        int GetQueueSize();
    }

    public interface ICallable<T>
    {
        T Call();
    }

    public interface IFuture
    {
        bool IsDone
        {
            get;
        }
    }

    /// <summary>
    /// Internal, so it is visible only inside this assembly.
    /// </summary>
    internal interface IWorkItem
    {
        void Execute();
        void Cancel(string reason);
    }

    /// <summary>
    /// FinishAll is 0, so a default-initialized ShutdownMode means FinishAll.
    /// </summary>
    public enum ShutdownMode
    {
        FinishAll = 0,
        CancelQueuedTasks = 1,
    }
}
