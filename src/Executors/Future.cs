/*
 * Holds the outcome of work finished on another thread. Internal setters store a result or an
 * exception, and SetDone then marks completion. GetResult sleeps in one-millisecond steps until
 * done, then rethrows the stored exception or returns the result.
 */
using System;
using System.Threading;

namespace Executors
{
    public class Future<T> : IFuture 
    {
        T result;
        Exception exception;
        /// <summary>
        /// Volatile, so a polling thread sees the flag change; SetDone must come after SetResult or
        /// SetException so the value is in place first.
        /// </summary>
        volatile bool isDone;

        public bool IsDone{
            get{
                return isDone;
            }
        }

        internal void SetResult(T result){
            this.result = result;
        }


        internal void SetException(Exception e){
            exception = e;
        }

        internal void SetDone(){
				this.isDone = true;
        }

        /// <summary>
        /// Blocks the calling thread indefinitely if SetDone is never called.
        /// </summary>
        public T GetResult(){
            while(!IsDone){
                Thread.Sleep(1);
            }

            if(exception != null){
                throw exception;
            }
            return result;
        }
    }
}
