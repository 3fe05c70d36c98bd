using System;
using System.Diagnostics.CodeAnalysis;

namespace Persistent.Drivers.Utilities.Control
{
    internal class OneShotRequest : BaseRequest
    {
        public OneShotRequest(DispatcherRequest request, object[] args)
            : base(request, args)
        {
            mResult = new InvokeResult();

        }

        /// <summary>
        /// Execute the request if the time has passed or the request wasn't canceled before
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "The executed request is outside of the scope of this framework, then any kind of exception can be raised")]
        public void DoRequest()
        {
            object result = null;
            try
            {
                result = Execute();
            }
            catch (Exception e)
            {
                mResult.OnException(e);
                // Records the failure first and then rethrows, so the dispatcher's OnException
                // sees the same exception.
                throw;
            }
            //set the result after the request to avoid hanging in the request itself
            mResult.OnCompleted(result);
        }

        public IInvokeResult Result
        {
            get
            {
                return mResult;
            }
        }

        private InvokeResult mResult;
    }
}
