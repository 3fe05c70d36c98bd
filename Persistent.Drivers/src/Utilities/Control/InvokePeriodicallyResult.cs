/*
 * Gives callers of InvokePeriodically a handle to a recurring request: CompletedOnce is raised
 * after each run, carrying either the returned value or the thrown exception, and Cancel marks the
 * owning request so it stops running.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

namespace Persistent.Drivers.Utilities.Control
{
    /// <summary>
    /// Only one of Result and Exception is supplied per event: successful runs pass a null
    /// exception, failed runs a null result.
    /// </summary>
    public class InvokePeriodicallyResultCompletedOnceEventArgs : EventArgs
    {
        public InvokePeriodicallyResultCompletedOnceEventArgs(object result, Exception exception)
        {
            Result = result;
            Exception = exception;
        }

        public object Result { get; private set; }
        public Exception Exception { get; private set; }
    }

    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification="ManualResetEvent contains a SafeHandle that is actually closed in the finalizer.")]
    internal class InvokePeriodicallyResult : IInvokePeriodicallyResult
    {
        public InvokePeriodicallyResult(PeriodicRequest owner)
        {
            mOwner = owner;
        }

        /// <summary>
        /// Called by PeriodicRequest after each successful run, on the dispatching thread; with no
        /// subscribers the result is discarded.
        /// </summary>
        public void OnCompleted(object result)
        {
            if (CompletedOnce != null)
            {
                CompletedOnce(this, new InvokePeriodicallyResultCompletedOnceEventArgs(result, null));
            }
        }

        public void OnException(Exception exception)
        {
            if (CompletedOnce != null)
            {
                CompletedOnce(this, new InvokePeriodicallyResultCompletedOnceEventArgs(null, exception));
            }
        }

        /// <summary>
        /// Only sets a flag on the request: a run already in progress finishes, then the dispatcher
        /// does not put it back, and a waiting request skips its work when next dispatched.
        /// </summary>
        public void Cancel()
        {
            mOwner.Cancel();
        }

        public event EventHandler<InvokePeriodicallyResultCompletedOnceEventArgs> CompletedOnce;

        private PeriodicRequest mOwner;
    }
}
