/*
 * Holds time-stamped requests sorted by due time and signals a manual-reset event when the
 * earliest one is ready. A single driver timer from the main time server is kept armed for the
 * head's due time. Its callback either re-arms the timer or sets the event, and Dequeue hands out
 * only a ready head, then re-arms for the next one. All list, event and timer changes happen under
 * one lock.
 */
namespace Persistent.Drivers.Utilities.Control
{
    using System;
    using System.Collections.Generic;
    using System.Threading;

    internal class TimedRequestQueue : IDisposable
    {
        private LinkedList<BaseTimedRequest> mList;
        private ManualResetEvent mRequestReadyEvent;
        private object mLock;
        private IDriverTimer mTimer;

        /// <summary>
        /// Arms the timer for the head's remaining wait. For example, a head due at t=10 s with now
        /// at t=4 s gives 6 s, and an overdue head gives zero so the callback runs at once. With an
        /// empty list the timer is left unchanged.
        /// </summary>
        private void SetupTimer()
        {
            if (mList.Count != 0)
            {
                DateTime now = Timeserver.MainServer.Now;
                TimeSpan dueTime;

                // if the request waits for processing, change the timer
                if (mList.First.Value.Time > now)
                {
                    dueTime = mList.First.Value.Time - now;
                }
                else
                {
                    dueTime = new TimeSpan(0);
                }
                mTimer.ChangeTimer(dueTime);
            }
        }

        /// <summary>
        /// Returns the first node strictly later than time, so a new request with an equal time
        /// goes after the existing ones and equal times stay first-in first-out. A null result
        /// means the request is appended at the end.
        /// </summary>
        private LinkedListNode<BaseTimedRequest> FindNextRequestAfter(DateTime time)
        {
            for (LinkedListNode<BaseTimedRequest> node = mList.First; node != null; node = node.Next)
            {
                if (node.Value.Time > time)
                {
                    return node;
                }
            }
            return null;
        }

        /// <summary>
        /// Static callback that receives the queue as its argument. If the head reports not ready
        /// through IsTimeOrCanceled, the timer is re-armed; otherwise the event is set for
        /// consumers.
        /// </summary>
        private static void OnTimer(object arg)
        {
            TimedRequestQueue queue = (TimedRequestQueue)arg;

            lock (queue.mLock)
            {
                if (queue.mList.Count > 0)
                {
                    if (!queue.mList.First.Value.IsTimeOrCanceled())
                    {
                        queue.SetupTimer();
                    }
                    else
                    {
                        queue.mRequestReadyEvent.Set();
                    }
                }
            }
        }

        /// <summary>
        /// Constructor of the class.
        /// </summary>
        public TimedRequestQueue()
        {
            mList = new LinkedList<BaseTimedRequest>();
            mRequestReadyEvent = new ManualResetEvent(false);
            mLock = new object();
            mTimer = Timeserver.MainServer.GetNewTimer(OnTimer, this);
        }

        /// <summary>
        /// Adds a request on the queue.
        /// </summary>
        /// <param name="request">BaseTimedRequest to add.</param>
        public void Enqueue(BaseTimedRequest request)
        {
            lock (mLock)
            {
                // the requests are ordered
                LinkedListNode<BaseTimedRequest> next = FindNextRequestAfter(request.Time);

                if (next != null)
                {
                    mList.AddBefore(next, request);
                }
                else
                {
                    mList.AddLast(request);
                }
                
                // if this request is the first, change the timer
                if (mList.First.Value == request)
                {
                    SetupTimer();
                }
            }
        }

        /// <summary>
        /// Returns if there is request to process.
        /// </summary>
        /// <returns>Next TimedRequest to process or null if no requests yet.</returns>
        public BaseTimedRequest Dequeue()
        {
            BaseTimedRequest request = null;
            lock (mLock)
            {
                if (mList.Count > 0 && mList.First.Value.IsTimeOrCanceled())
                {
                    request = mList.First.Value;
                    mList.RemoveFirst();
                    // The event is reset before re-arming. If the next head is already due,
                    // SetupTimer schedules a zero wait and the callback sets the event again.
                    mRequestReadyEvent.Reset();
                    SetupTimer();
                }
            }
            return request;
        }

        /// <summary>
        /// Returns a handle signaling a new request.
        /// </summary>
        public WaitHandle Handle
        {
            get { return mRequestReadyEvent; }
        }

        /// <summary>
        /// Releases the resource used by the class.
        /// </summary>
        public void Dispose ()
        {
            lock (mLock)
            {
                // Pending requests are dropped without being run.
                mTimer.StopTimer();
                mTimer.Dispose();
                mList.Clear();
            }
            mRequestReadyEvent.Close();
            GC.SuppressFinalize(this);
	    }
    }
}
