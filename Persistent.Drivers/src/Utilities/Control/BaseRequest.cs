using System;

namespace Persistent.Drivers.Utilities.Control
{
    internal class BaseRequest
    {
        private DispatcherRequest mRequest;
        private object[] mArgs;

        /// <summary>
        /// Execute the inner request...
        /// </summary>
        /// <returns>The result of the request</returns>
        /// <remarks>May throw whatever exception the internal request decides to generate</remarks>
        protected object Execute()
        {
            // Exceptions from the request reach the caller unchanged; the subclasses record them
            // in their result objects.
            object result = mRequest(mArgs);
            return result;
        }

        public BaseRequest(DispatcherRequest request, object[] args)
        {
            mRequest = request;
            mArgs = args;
        }
    }

    internal abstract class BaseTimedRequest : BaseRequest
    {
        /// <summary>
        /// Execute the request if the time has passed or the request wasn't canceled before
        /// </summary>
        public abstract void DoRequest();

        public BaseTimedRequest(DispatcherRequest request, object[] args, DateTime time)
            : base(request, args)
        {
            Time = time;
        }

        public bool IsTimeOrCanceled()
        {
            // Uses the shared Timeserver clock, so a canceled request counts as due at once and is
            // removed from the queue without waiting for its time.
            return Canceled || Timeserver.MainServer.Now >= Time;
        }

        public void Cancel()
        {
            Canceled = true;
        }

        //Thread safe access
        public DateTime Time { get; protected set; }
        /// <summary>
        /// Canceled only ever changes from false to true, so a request once canceled stays
        /// canceled.
        /// </summary>
        public bool Canceled { get; private set; }
    }
}
