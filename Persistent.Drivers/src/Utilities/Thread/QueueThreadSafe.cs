using System;
using System.Collections.Generic;
using System.Threading;


namespace Persistent.Drivers.Utilities.Thread
{
    /// <summary>
    /// Thread safe queue class
    /// </summary>
    /// <typeparam name="T">Entity type to deal with the queue</typeparam>
    public class QueueThreadSafe<T> : IDisposable
    {
        /// <summary>
        /// Queue of object
        /// </summary>
        private Queue<T> mQueue;

        /// <summary>
        /// ManualResetEvent to wait before a reset signal
        /// </summary>
        private ManualResetEvent mNotEmpty;

        /// <summary>
        /// Builder of QueueThreadSafe
        /// </summary>
        /// <param name="capacity">Limit of the queue</param>
        public QueueThreadSafe(int capacity)
        {
            // The capacity only sizes the initial buffer; Push never refuses an item, so the queue
            // can grow past it.
            mQueue = new Queue<T>(capacity);
            // Starts unsignalled because the queue is empty; the event is kept set exactly while
            // the queue holds items.
            mNotEmpty = new ManualResetEvent(false);
        }

        /// <summary>
        /// Push inside the queue the given object
        /// </summary>
        /// <param name="item">Object to add to the queue</param>
        public void Push(T item)
        {
            lock (mQueue)
            {
                mQueue.Enqueue(item);
                // The event is set inside the lock, so a Pop that empties the queue cannot reset
                // it between this Enqueue and Set.
                mNotEmpty.Set();
            }
        }

        /// <summary>
        /// Get the next object from the queue. Return the default value if it is empty. 
        /// </summary>
        /// <returns>Object or default value</returns>
        public T Pop()
        {
            // An empty queue returns default(T), so for value types or queued nulls a caller
            // cannot tell an empty queue from a real item.
            T obj = default(T);

            lock (mQueue)
            {
                if (mQueue.Count > 0)
                {
                    obj = mQueue.Dequeue();

                    if (mQueue.Count == 0)
                    {
                        // The event is reset only when the last item leaves, so WaitNotEmpty stays
                        // signalled while anything remains.
                        mNotEmpty.Reset();
                    }
                }
            }

            return obj;
        }

        /// <summary>
        /// Gets the count of element inside the queue
        /// </summary>
        public int Count
        {
            get
            {
                lock (mQueue)
                {
                    return mQueue.Count;
                }
            }
        }

        /// <summary>
        /// Waits for signal if queue is empty
        /// </summary>
        /// <param name="millisecondsTimeout">Timeout in ms</param>
        /// <returns>True if object present, false otherwise</returns>
        public bool WaitNotEmpty(Int32 millisecondsTimeout)
        {
            // Returning true only means items were present when the wait ended; another consumer
            // may take them before Pop, so Pop can still return default.
            return mNotEmpty.WaitOne(millisecondsTimeout);
        }

        /// <summary>
        /// Clear the current queue
        /// </summary>
        public void Clear()
        {
            lock (mQueue)
            {
                // The event is reset inside the lock, so after Clear, WaitNotEmpty waits until the
                // next Push.
                mQueue.Clear();
                mNotEmpty.Reset();
            }
        }

        /// <summary>
        /// Check if the queue is empty
        /// </summary>
        /// <returns>True if the queue is empty. False otherwise</returns>
        public bool IsEmpty()
        {
            lock (mQueue)
            {
                return (mQueue.Count == 0);
            }
        }

        #region Dispose
        /// <summary>
        /// Finalize method
        /// </summary>
        ~QueueThreadSafe()
        {
            Dispose(false);
        }

        /// <summary>
        /// Dispose method
        /// </summary>
        /// <param name="cleanManaged">True for cleaning manage</param>
        protected virtual void Dispose(bool cleanManaged)
        {
            if (cleanManaged)
            {
                // The wait handle is closed only on an explicit Dispose; the finalizer path leaves
                // it to its own finalization.
                mNotEmpty.Close();
            }
        }

        /// <summary>
        /// Dispose method
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
