/*
 * Wraps a threading timer whose intervals are shortened by an acceleration factor, so scheduled
 * work runs sooner than its nominal time span.
 */
namespace Persistent.Drivers.Utilities
{
    using System;
    using System.Threading;

    internal class DriverTimer : IDriverTimer
    {
        private Timer mTimer;
        private double mAccelerationFactor;

        private long GetAcceleratedTicks(long normalTicks)
        {
            // Divides and truncates. For example, a factor of 2.0 turns a 10 s due time of
            // 100,000,000 ticks into 50,000,000 ticks, which is 5 s.
            return (long)(normalTicks / mAccelerationFactor);
        }

        public DriverTimer(TimerCallback callback, object callbackParameter, double accelerationFactor)
        {
            mAccelerationFactor = accelerationFactor;
            // A -1 ms span means infinite, so the timer starts stopped until ChangeTimer is
            // called.
            mTimer = new Timer(callback, callbackParameter, new TimeSpan(0, 0, 0, 0, -1), new TimeSpan(0, 0 , 0, 0, -1));
        }

        public void ChangeTimer(TimeSpan dueTime, TimeSpan period)
        {
            long adjustedDueTime = GetAcceleratedTicks(dueTime.Ticks);
            long adjustedPeriod = GetAcceleratedTicks(period.Ticks);
            mTimer.Change(new TimeSpan(adjustedDueTime), new TimeSpan(adjustedPeriod));
        }

        public void ChangeTimer(TimeSpan dueTime)
        {
            long adjustedDueTime = GetAcceleratedTicks(dueTime.Ticks);
            // An infinite period makes this a one-shot timer.
            mTimer.Change(new TimeSpan(adjustedDueTime), new TimeSpan(0, 0, 0, 0, -1));
        }

        public void StopTimer()
        {
            mTimer.Change(new TimeSpan(0, 0, 0, 0, -1), new TimeSpan(0, 0, 0, 0, -1));
        }

        public void Dispose()
        {
            mTimer.Dispose();
            GC.SuppressFinalize(this);
        }
    }
}
