/*
 * Ring buffer for one reader and one writer: Push only moves mTail and Pop only moves mHead. One
 * slot always stays empty, so that equal indexes mean empty rather than full.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Persistent.Drivers.Utilities.Thread
{
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "SRSW")]
    public class CircularBufferSRSW<T>
    {
        private volatile int mHead;
        private volatile int mTail;
        public int Size { get; private set; }
        private T[] mBuffer;

        public CircularBufferSRSW(int size)
        {
            if (size <= 0)
            {
                throw new ArgumentException("capacity must be greater than zero.");
            }
            // Example: size 3 gives four slots; with mHead at 0, the buffer is full once mTail
            // reaches 3.
            Size = size + 1;
            mHead = 0;
            mTail = 0;
            mBuffer = new T[Size];
        }

        /// <summary>
        /// return true if the buffer is empty
        /// </summary>
        public bool IsEmpty()
        {
            return mTail == mHead;
        }

        /// <summary>
        /// return true if the buffer is full
        /// </summary>
        public bool IsFull()
        {
            var tmp = Increment(mTail);
            return tmp == mHead;
        }

        public bool Push(T item)
        {
            if (!IsFull())
            {
                var tmp = Increment(mTail);
                // The item is stored before mTail moves; the reader compares against the volatile
                // mTail, so it reaches a slot only after the slot holds the item.
                mBuffer[mTail] = item;
                mTail = tmp;
                return true;
            }
            return false;
        }

        private int Increment(int position)
        {
            return (position + 1) % Size;
        }

        public bool Pop(out T item)
        {
            if (mHead == mTail)
            {
                item = default(T);
                return false;
            }

            item = mBuffer[mHead];
            var tmp = Increment(mHead);
            // mHead moves only after the item has been read, so the writer cannot reuse the slot
            // while it is still being read.
            mHead = tmp;
            return true;
        }
    }
}
