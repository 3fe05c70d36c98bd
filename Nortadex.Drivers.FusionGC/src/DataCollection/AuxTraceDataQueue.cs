/*
 * First-in first-out buffer of aux trace points for one trace; it also records the time of the
 * last real sample pushed.
 */
using System.Collections.Generic;

namespace Nortadex.Drivers.FusionGC.DataCollection
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711",
          Justification = "We want to maintain the Queue word at end of the class name")]
    public class AuxTraceDataQueue
    {
        private Queue<AuxTraceDataPoint> mDataQueue = new Queue<AuxTraceDataPoint>(60);

        public AuxTraceDataQueue()
        {
            // Starts at double.MinValue, so the collector's first sample time for this trace never
            // matches it.
            LastPushedTime = double.MinValue;
        }

        internal AuxTraceDataPoint Pop()
        {
            if (mDataQueue.Count == 0)
            {
                return null;
            }

            return mDataQueue.Dequeue();
        }

        /// <summary>
        /// Like Pop, but leaves the point queued; both return null when the queue is empty.
        /// </summary>
        internal AuxTraceDataPoint Look()
        {
            if (mDataQueue.Count == 0)
            {
                return null;
            }

            return mDataQueue.Peek();
        }

        internal void Push(double time, double value)
        {
            mDataQueue.Enqueue(new AuxTraceDataPoint(time, value));
            LastPushedTime = time;
        }

        /// <summary>
        /// Leaves LastPushedTime unchanged, so markers never affect the collector's timestamp
        /// check.
        /// </summary>
        internal void PushEndOfData()
        {
            mDataQueue.Enqueue(AuxTraceDataPoint.EndOfDataPoint);
        }

        public double LastPushedTime { get; private set; }
    }
}
