/*
 * Holds the data points received so far for one module during a run and relates their count to the
 * expected count, rate times runtime. SetDataPoints replaces the whole array with each new
 * snapshot, GetDataPoints hands back only the points past a count the caller already consumed, and
 * IsLastDataPoint and GetActualRuntime compare the stored count with the run length.
 */
using Nortadex.Drivers.FusionGC.BusinessObjects;
using Nortadex.Drivers.FusionGC.Utilities;
using System;

namespace Nortadex.Drivers.FusionGC.Control.Run
{
    public class ModuleData
    {
        private int[] mDataPoints ;
        private double mRuntime;
        private double mDataRate;

        /// <summary>
        /// The data rate is in points per second, picked from the enum value.
        /// </summary>
        public ModuleData(double runtime, DataRate dataRate)
        {
            mRuntime = runtime;
            switch (dataRate)
            {
                case DataRate.TwentySevenAndHalf:
                    mDataRate = 27.5;
                    break;
                case DataRate.FiftyFive:
                    mDataRate = 55d;
                    break;
                case DataRate.HundredAndTen:
                    mDataRate = 110d;
                    break;
            }

            DataSize = 0;
        }

        public ModuleData(double runtime, DataRateTCD2 dataRate)
        {
            mRuntime = runtime;
            switch (dataRate)
            {
                case DataRateTCD2.Fifty:
                    mDataRate = 50d;
                    break;
                case DataRateTCD2.Hundred:
                    mDataRate = 100d;
                    break;
                case DataRateTCD2.TwoHundred:
                    mDataRate = 200d;
                    break;
                case DataRateTCD2.FourHundred:
                    mDataRate = 400d;
                    break;
            }
            DataSize = 0;
        }

        public int DataSize { get; private set; }

        public void SetDataPoints(string data)
        {
            // Each call replaces the stored array, so the data is treated as a cumulative
            // snapshot; a null result leaves DataSize at 0.
            mDataPoints = JsonHelper.Deserialize<int[]>(data);
            DataSize = 0;
            if(mDataPoints!=null)
            {
                DataSize = mDataPoints.Length;
            }
        }

        public int[] GetDataPoints(int lastDataCount)
        {
            // lastDataCount must lie between 0 and DataSize; for example DataSize 120 and
            // lastDataCount 100 copy the 20 points from index 100 onward.
            int[] currentDataPoints = new int[DataSize - lastDataCount];
            if (mDataPoints != null)
            {
                Array.Copy(mDataPoints, lastDataCount, currentDataPoints, 0, DataSize - lastDataCount);
            }
            return currentDataPoints;
        }

        public bool IsLastDataPoint()
        {
            // For example at 27.5 points per second and a runtime of 60, the expected count is
            // 1650, so this turns true once 1650 or more points are held.
            if((mDataRate * mRuntime) <= DataSize)
            {
                return true;
            }
            return false;
            
        }

        public double GetActualRuntime()
        {
            // For example 1000 points at 55 per second give 18.18, which is below a runtime of 60
            // and is returned.
            return Math.Min(mRuntime, Math.Round(DataSize / mDataRate, 2)); 
        }

    }
}
