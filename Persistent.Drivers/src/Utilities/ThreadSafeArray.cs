using System;

namespace Persistent.Drivers.Utilities
{
    /// <summary>
    /// This class implements thread safe array 
    /// </summary>
    /// <typeparam name="T">Type of datas to store in array</typeparam>
    public class ThreadSafeArray<T> 
    {
        /// <summary>
        /// array data
        /// </summary>
        private T[] mArray = null;

        /// <summary>
        /// locker for thread safe datas
        /// </summary>
        private object mLocker = null;

        /// <summary>
        /// ThreadSafeArray contructor
        /// </summary>
        /// <param name="size">The size of the thread safe array</param>
        public ThreadSafeArray(int size)
        {
            // The size is fixed at construction; indexes outside 0..size-1 throw
            // IndexOutOfRangeException from the indexer.
            mArray = new T[size];
            mLocker = new object();
        }

         /// <summary>
         /// Item value access
         /// </summary>
         /// <param name="index">Array index to access</param>
        public T this[int index]
        {
            // Each access takes the lock separately, so a read followed by a write is not atomic
            // across calls.
            get { lock(mLocker) return mArray[index]; }
            set { lock(mLocker) mArray[index] = value; }
        }

        /// <summary>
        /// Get Array copy
        /// </summary>
        /// <returns>A cloned Array</returns>
        public T[] GetCopy()
        {
            // Clone is shallow: for reference types the copy shares the element objects with the
            // stored array.
            lock (mLocker) return mArray.Clone() as T[];
        }

        /// <summary>
        /// Get array length
        /// </summary>
        public int Length
        {
            get { lock (mLocker) return mArray.Length; }
        }
    }
}
