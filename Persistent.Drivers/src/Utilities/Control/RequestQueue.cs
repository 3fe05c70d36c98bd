/*
 * Thread-safe FIFO of one-shot requests, paired with a manual-reset event that is signaled exactly
 * while the queue holds items. Producers call Enqueue; a consumer waits on Handle, then calls
 * Dequeue, which returns null if another consumer emptied the queue first.
 */
namespace Persistent.Drivers.Utilities.Control
{
    using System;
    using System.Threading;
    using System.Collections.Generic;

    internal class RequestQueue : IDisposable
    {
        Queue<OneShotRequest> mQueue;
        ManualResetEvent mNotEmptyEvent;
        private object mLock;

        public RequestQueue()
        {
            mQueue = new Queue<OneShotRequest>();
            mNotEmptyEvent = new ManualResetEvent(false);
            mLock = new object();
        }

        public void Enqueue(OneShotRequest request)
        {
            lock (mLock)
            {
                mQueue.Enqueue(request);
                mNotEmptyEvent.Set();
            }
        }

        public OneShotRequest Dequeue()
        {
            OneShotRequest request = null;
            lock (mLock)
            {
                if (mQueue.Count > 0)
                {
                    request = mQueue.Dequeue();
                    // The reset happens under the same lock as Enqueue's Set, so the event stays
                    // in step with the count and waiters are not woken for an empty queue.
                    if (mQueue.Count == 0)
                    {
                        mNotEmptyEvent.Reset();
                    }
                }
            }
            return request;
        }

        public WaitHandle Handle
        {
            get { return mNotEmptyEvent; }
        }

        public void Dispose()
        {
            mNotEmptyEvent.Close();
            GC.SuppressFinalize(this);
        }
    }
}
