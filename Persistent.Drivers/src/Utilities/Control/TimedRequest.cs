namespace Persistent.Drivers.Utilities.Control
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Request that is processed on the specific time.
    /// </summary>
    internal class TimedRequest : BaseTimedRequest
    {
        /// <summary>Result of the method end invoke</summary>
        private InvokeAtResult mResult;

        /// <summary>
        /// TimedRequest constructor.
        /// </summary>
        /// <param name="request">DispatcherRequest to be invoked.</param>
        /// <param name="args">Parameters to the DispatcherRequest.</param>
        /// <param name="time">Time to invoke the request.</param>
        public TimedRequest(DispatcherRequest request, object[] args, DateTime time)
            : base(request, args, time)
        {
            // Each request creates its own result, so callers can wait on it or cancel it before
            // it runs.
            mResult = new InvokeAtResult(this);
        }
        
        /// <summary>
        /// Executes the request.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification="The executed request is outside of the scope of this framework, then any kind of exception can be raised")]
        public override void DoRequest()
        {           
            // A canceled request completes nothing, so its result never raises completion.
            if (!Canceled)
            {
                object result = null;
                try
                {
                    result = Execute();
                }
                catch (Exception exception)
                {
                    // The result is told of the failure first, then the exception is rethrown so
                    // the dispatcher still sees it.
                    mResult.OnException(exception);
                    throw;
                }
                // Completion is reported only when Execute returned without throwing.
                mResult.OnCompleted(result);
            }
        }

        /// <summary>
        /// Returns the IInvokeAtResult for this request.
        /// </summary>
        public IInvokeAtResult Result
        {
            get { return mResult; }
        }
    }
}
