/*
 * Moves detector samples from a producer to a consumer through a thread-safe integer queue.
 * PushData enqueues each point of a batch in order and then records whether that batch was the
 * last one. PopData drains the queue into a new array of doubles, and Dispose releases the queue.
 */
#region Using Directives

using System;

using Persistent.Drivers.Utilities.Thread;

#endregion

namespace Nortadex.Drivers.FusionGC.DataCollection
{
    public class ModuleDataCollector : IDisposable
    {
        public ModuleDataCollector()
        {
            mDetectorData = new QueueThreadSafe<int>(10000);
            AcquisitionComplete = false;
        }

        public bool AcquisitionComplete { get; private set; }

        public void PushData(int[] dataPoints, bool isLastDataPoint)
        {
            for (int i = 0, n = dataPoints.Length; i < n; i++)
            {
                mDetectorData.Push(dataPoints[i]);
            }
            // The flag is overwritten on every call, so a later non-final batch sets it back to
            // false.
            AcquisitionComplete = isLastDataPoint;
        }

        public void PopData(out double[] dataPoints)
        {
            // The count is read once, so points pushed while the loop runs stay queued for the
            // next call; an empty queue yields a zero-length array.
            int count = mDetectorData.Count;
            dataPoints = new double[count];
            for (int i = 0; i < count; i++)
            {
                dataPoints[i] = mDetectorData.Pop();
            }
        }

        public void Dispose()
        {
            mDetectorData.Dispose();
        }

        private QueueThreadSafe<int> mDetectorData;
    }
}
