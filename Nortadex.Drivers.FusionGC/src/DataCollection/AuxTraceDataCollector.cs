/*
 * Buffers aux trace samples per trace number between a run start and a run stop, stamping each
 * sample with seconds since the first push of the run. RunHasStarted clears the queues and arms
 * the timing, and Push adds samples only while running. PopData drains the samples for the
 * consumer, and RunHasStopped closes every queue with an end-of-data marker. One lock guards all
 * state, so producers and consumers may call from different threads.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Nortadex.Drivers.FusionGC.Logs;
using Persistent.Drivers.Utilities;
namespace Nortadex.Drivers.FusionGC.DataCollection
{
    public class AuxTraceDataCollector :  IAuxTraceDataCollector, IDataCollectorInput
    {
        private object mLock = new object();

        private Dictionary<int, AuxTraceDataQueue> mQueues = new Dictionary<int, AuxTraceDataQueue>();
        private bool mIsRunning;
        private double mRunTimeInMinutes;
        private DateTime mStartTime;
        private double mCurrentTimeInSeconds;
        /// <summary>
        /// True from RunHasStarted until the first Push, which restarts the clock so time zero is
        /// the first sample rather than the start call.
        /// </summary>
        private bool mIsFirstPushAfterRun = true;

        public AuxTraceDataCollector()
        {
            mStartTime = Timeserver.MainServer.Now;
            mIsRunning = false;
            mRunTimeInMinutes = 0;
            ResetTime();
        }

        public void RunHasStarted(double runtimeInMinute)
        {
            LogTraces.Driver.Trace("RunHasStarted - " + runtimeInMinute);
            lock (mLock)
            {
                mQueues.Clear();
                mStartTime = Timeserver.MainServer.Now;
                mIsFirstPushAfterRun = true;
                mIsRunning = true;
                mRunTimeInMinutes = runtimeInMinute;
                ResetTime();
            }
        }

        public void Purge()
        {
            lock (mLock)
            {
                mQueues.Clear();
            }
        }
        
        public void Push(int traceNumber, double value)
        {
            lock (mLock)
            {
                // IsRunning takes the same lock again, which works because C# locks are re-entrant
                // on the owning thread.
                if (IsRunning())
                {
                    if (mIsFirstPushAfterRun)
                    {
                        ResetTime();
                        mIsFirstPushAfterRun = false;
                    }

                    TimeSpan duration = Timeserver.MainServer.Now - mStartTime;
                    // Once elapsed minutes pass the run length, every later push is followed by an
                    // end-of-data marker on that trace's queue.
                    bool isEndOfDataOccured = duration.TotalMinutes > mRunTimeInMinutes;
                    AuxTraceDataQueue queue = GetQueue(traceNumber);
                    // The clock advances only when a trace would reuse its last time, so all
                    // traces pushed in one round share a timestamp. Example: traces 1 and 2 are
                    // pushed at 0; in the next round trace 1 finds 0 already used and advances to,
                    // say, 2.0, and trace 2 is also pushed at 2.0.
                    if (queue.LastPushedTime == mCurrentTimeInSeconds)
                    {
                        UpdateCurrentTime();
                    }
                    LogTraces.Driver.Trace("Push : Aux trace - " + mCurrentTimeInSeconds + " , " + value);
                    queue.Push(mCurrentTimeInSeconds, value);

                    if (isEndOfDataOccured)
                    {
                        queue.PushEndOfData();
                        LogTraces.Driver.Trace("Push : EndOfDataOccured - " + mRunTimeInMinutes + " , " + mStartTime + " , " + duration);
                    }
                }
            }
        }

        /// <summary>
        /// Creates an empty queue for an unseen trace, and returns null when nothing is waiting.
        /// </summary>
        public AuxTraceDataPoint PopData(int traceNumber)
        {
            lock (mLock)
            {
                AuxTraceDataQueue queue = GetQueue(traceNumber);
                return queue.Pop();
            }
        }

        public void RunHasStopped()
        {
            lock (mLock)
            {
                foreach (KeyValuePair<int, AuxTraceDataQueue> pair in mQueues)
                {
                    pair.Value.PushEndOfData();
                }

                // The queues are not cleared here; their samples and markers stay until popped,
                // purged or a new run starts.
                mIsRunning = false;
            }
        }

        public bool IsRunning()
        {
            bool isRunning;
            lock (mLock)
            {
                isRunning = mIsRunning;
            }

            return isRunning;
        }
        
        private AuxTraceDataQueue GetQueue(int traceNumber)
        {
            if (!mQueues.ContainsKey(traceNumber))
            {
                mQueues.Add(traceNumber, new AuxTraceDataQueue());
            }

            return mQueues[traceNumber];
        }

        private void ResetTime()
        {
            mStartTime = Timeserver.MainServer.Now;
            mCurrentTimeInSeconds = 0;
        }

        private void UpdateCurrentTime()
        {
            mCurrentTimeInSeconds = (Timeserver.MainServer.Now - mStartTime).TotalSeconds;
        }
    }
}
