/*
 * Holds three queues of pending work (one-shot, timed and periodic) and runs their requests on
 * whichever thread calls the Process methods. ActiveDispatcher's loop calls WaitAny to learn which
 * queues are signaled, then calls the matching Process method for each flag. Callers enqueue work
 * through the Invoke methods and get back the request's result object, which completes later on
 * the dispatching thread. Exceptions thrown by requests are caught and forwarded to OnException.
 * Periodic requests are put back in their queue after every run until they are canceled.
 */
using System;
using System.Threading;

namespace Persistent.Drivers.Utilities.Control
{

    //implement a fair priority queue between the wait threads
    internal class Dispatcher : IInternalDispatcher
    {
        /// <summary>
        /// Raises OnException with an exception the Process methods have already caught; when
        /// nobody has subscribed, the exception is dropped at this point.
        /// </summary>
        protected void DoOnException(Exception ex)
        {
            if (OnException != null)
            {
                OnException(this, new OnExceptionEventArgs(ex));
            }
        }

        /// <summary>
        /// Periodic requests get a TimedRequestQueue of their own, separate from one-shot timed
        /// requests, so WaitAny can report them with a separate flag and ProcessNextPeriodicRequest
        /// can put them back after each run.
        /// </summary>
        public Dispatcher()
        {
            mRequestQueue = new RequestQueue();
            mTimedRequestQueue = new TimedRequestQueue();
            mPeriodicRequestQueue = new TimedRequestQueue();
        }

        /// <summary>
        /// <see cref="Persistent.Drivers.Utilities.Control.IInternalDispatcher.ProcessNextRequest"/>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "The executed request is outside of the scope of this framework, then any kind of exception can be raised")]
        public bool ProcessNextRequest()
        {
            // A null from Dequeue means no request was taken; the method then runs nothing and
            // returns false.
            var request = mRequestQueue.Dequeue();
            if (request != null)
            {
                // OneShotRequest passes the exception to its own result object and rethrows it;
                // catching it here keeps the dispatching thread running and reports it through
                // OnException.
                try
                {
                    request.DoRequest();
                }
                catch (Exception e)
                {
                    DoOnException(e);
                }
            }
            return request != null;
        }

        /// <summary>
        /// <see cref="Persistent.Drivers.Utilities.Control.IInternalDispatcher.ProcessNextTimedRequest"/>
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "The executed request is outside of the scope of this framework, then any kind of exception can be raised")]
        public bool ProcessNextTimedRequest()
        {
            // Same pattern as ProcessNextRequest, applied to the queue filled by InvokeAt.
            var request = mTimedRequestQueue.Dequeue();
            if (request != null)
            {
                try
                {
                    request.DoRequest();
                }
                catch (Exception e)
                {
                    DoOnException(e);
                }
            }
            return request != null;
        }


        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "The executed request is outside of the scope of this framework, then any kind of exception can be raised")]
        public bool ProcessNextPeriodicRequest()
        {
            var request = mPeriodicRequestQueue.Dequeue();
            if (request != null)
            {
                try
                {
                    request.DoRequest();
                }
                catch (Exception e)
                {
                    DoOnException(e);
                }
                // The request is put back even after it threw, so a failing periodic task keeps
                // running on its schedule and only Cancel stops it. By this point
                // PeriodicRequest.DoRequest has already moved its Time to the next run.
                if (!request.Canceled)
                {
                    mPeriodicRequestQueue.Enqueue(request);
                }
            }
            return request != null;
        }

        /// <summary>
        /// <see cref="Persistent.Drivers.Utilities.Control.IInternalDispatcher.WaitAny"/>
        /// </summary>
        public WaitAnyResult WaitAny(int millisecondsTimeout)
        {
            // Waits until one of the three queue handles is signaled or the timeout passes. The
            // returned index is ignored; each handle is then polled with WaitOne(0), so the result
            // can combine several flags, or be None after a timeout.
            WaitHandle.WaitAny(new WaitHandle[] { mRequestQueue.Handle, mTimedRequestQueue.Handle, mPeriodicRequestQueue.Handle }, millisecondsTimeout);
            WaitAnyResult result = WaitAnyResult.None;
            if (mRequestQueue.Handle.WaitOne(0))
            {
                result |= WaitAnyResult.OneShotRequest;
            }

            if (mTimedRequestQueue.Handle.WaitOne(0))
            {
                result |= WaitAnyResult.TimedRequest;
            }

            if (mPeriodicRequestQueue.Handle.WaitOne(0))
            {
                result |= WaitAnyResult.PeriodicRequest;
            }

            return result;
        }

        /// <summary>
        /// <see cref="Persistent.Drivers.Utilities.Control.IInternalDispatcher.Invoke"/>
        /// </summary>
        public IInvokeResult Invoke(DispatcherRequest request, params object[] args)
        {
            // The request runs later, on the thread that calls ProcessNextRequest; the returned
            // result object is how the caller learns its value or exception.
            OneShotRequest driverRequest = new OneShotRequest(request, args);
            mRequestQueue.Enqueue(driverRequest);
            return driverRequest.Result;
        }

        /// <summary>
        /// <see cref="Persistent.Drivers.Utilities.Control.IInternalDispatcher.InvokeAt"/>
        /// </summary>
        public IInvokeAtResult InvokeAt(DateTime time, DispatcherRequest request, params object[] args)
        {
            TimedRequest timedRequest = new TimedRequest(request, args, time);
            mTimedRequestQueue.Enqueue(timedRequest);
            return timedRequest.Result;
        }

        /// <summary>
        /// <see cref="Persistent.Drivers.Utilities.Control.IInternalDispatcher.InvokePeriodically"/>
        /// </summary>
        public IInvokePeriodicallyResult InvokePeriodically(TimeSpan period, bool startImmediately, DispatcherRequest request, params object[] args)
        {
            // The first run is now or one period from now, depending on startImmediately; this
            // overload passes a zero safe delay.
            PeriodicRequest periodicRequest = new PeriodicRequest(request, args, period, startImmediately);
            mPeriodicRequestQueue.Enqueue(periodicRequest);
            return periodicRequest.Result;
        }

        /// <summary>
        /// <see cref="Persistent.Drivers.Utilities.Control.IInternalDispatcher.InvokePeriodically"/>
        /// </summary>
        public IInvokePeriodicallyResult InvokePeriodically(TimeSpan period, TimeSpan safeDelay, bool startImmediately, DispatcherRequest request, params object[] args)
        {
            PeriodicRequest periodicRequest = new PeriodicRequest(request, args, period, safeDelay, startImmediately);
            mPeriodicRequestQueue.Enqueue(periodicRequest);
            return periodicRequest.Result;
        }

        /// <summary>
        /// Raised on the dispatching thread for every exception a request throws.
        /// </summary>
        public event EventHandler<OnExceptionEventArgs> OnException;

        public void Dispose()
        {
            // ActiveDispatcher calls this only after its thread has been joined, so no Process
            // call is still running.
            mRequestQueue.Dispose();
            mTimedRequestQueue.Dispose();
            mPeriodicRequestQueue.Dispose();
            GC.SuppressFinalize(this);
        }

        private RequestQueue mRequestQueue;
        private TimedRequestQueue mTimedRequestQueue;
        private TimedRequestQueue mPeriodicRequestQueue;
    }
}
