using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

namespace Persistent.Drivers.Utilities.Control
{
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification="ManualResetEvent contains a SafeHandle that is actually closed in the finalizer.")]
    internal class InvokeResult : IInvokeResult
    {
        public InvokeResult()
        {
            mCompletionEvent = new ManualResetEvent(false);
        }

        private void TriggerCompleted()
        {
            // The event is set before handlers run, so a waiter can be released while Completed
            // handlers are still executing.
            mCompletionEvent.Set();
            if (Completed != null)
            {
                Completed(this, new InvokeResultCompletedEventArgs(Result, Exception));
            }
        }

        /// <summary>
        /// Ends an asynchronous operation.
        /// </summary>
        /// <param name="result">Result for External consumption.</param>
        public void OnCompleted(Object result)
        {
            // The volatile write publishes the value to threads that read Result after seeing the
            // event.
            System.Threading.Thread.VolatileWrite(ref mResult, result);
            TriggerCompleted();
        }

        /// <summary>
        /// Ends an asynchronous operation that throws an exception.
        /// </summary>
        /// <param name="exception">Exception to rethrow.</param>
        public void OnException(Exception exception)
        {
            System.Threading.Thread.VolatileWrite(ref mException, exception);
            TriggerCompleted();
        }

        /// <summary>
        /// Gets the result of the dispatch.
        /// </summary>
        public Object Result
        {
            get
            {
                // Volatile.Read: Mono's JIT aborts on Thread.VolatileRead of an object field.
                return System.Threading.Volatile.Read(ref mResult);
            }
        }

        /// <summary>
        /// Gets the exception thrown during the dispatch if any.
        /// </summary>
        public Exception Exception
        {
            get
            {
                return System.Threading.Volatile.Read(ref mException) as Exception;
            }
        }

        /// <summary>
        /// A zero timeout polls the state without blocking.
        /// </summary>
        public bool HasCompleted()
        {
            return mCompletionEvent.WaitOne(0);
        }

        public bool WaitForCompletion(int millisecondsTimeout)
        {
            return mCompletionEvent.WaitOne(millisecondsTimeout);
        }

        public void ThrowExceptionIfAny()
        {
            if (Exception != null)
            {
                // The throw resets the stack trace of the stored exception to this point.
                throw Exception;
            }
        }

        public event EventHandler<InvokeResultCompletedEventArgs> Completed;

        private ManualResetEvent mCompletionEvent;
        private Object mResult;
        private Object mException;
    }
}
