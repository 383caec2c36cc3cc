/*
 * Runs each submitted callable at once on the calling thread inside Submit, so no work is ever
 * queued; once Shutdown has been called, Submit throws instead.
 */
using System;
namespace Executors {

public class ImmediateExecutor : IExecutor {

#region Attribute

    private bool shutdown = false;

#endregion

#region Method

    public ImmediateExecutor () {

    }

    public Future<T> Submit<T>(ICallable<T> callable ) {

        // Nothing resets the flag, so shutdown is permanent.
        if(shutdown) throw new InvalidOperationException("May not submit tasks after shutting down executor.");

        Future<T> future = new Future<T>();
        WorkItem<T> item = new WorkItem<T>(callable, future);
        ((IWorkItem)item).Execute();

        return future;
    }

	public bool IsShutdown() {
		return shutdown;
	}
	
	public void Shutdown() {
		shutdown = true;
	}

	public int GetQueueSize() {
		return 0;
	}

#endregion
}
}
