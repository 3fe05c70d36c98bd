using System;
using System.Threading;

namespace Persistent.Drivers.Utilities
{
    /// <summary>
    /// Accelerated timeserver to check the Tip Scan course without waiting too long to get results.
    /// </summary>
    public class FastTimeserver: ITimeserver
    {
        /// <summary>
        /// Current acceleration factor
        /// </summary>
        private int mAcceleration;
        /// <summary>
        /// Start date
        /// </summary>
        private DateTime mStartDate;
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="acceleration">Time acceleration</param>
        public FastTimeserver(int acceleration)
        {
            mStartDate = DateTime.Now;
            // The acceleration must be non-zero, or Sleep divides by zero; values are integers
            // only.
            mAcceleration = acceleration;
        }

        /// <summary>
        /// Sleeps for the amount given, with millisecond precision.
        /// </summary>
        public void Sleep(int millisecondsTimeout)
        { 
            // Integer division truncates: 5 ms at factor 10 sleeps 0 ms.
            System.Threading.Thread.Sleep(millisecondsTimeout / mAcceleration); 
        }

        /// <summary>
        /// Sleeps for the given timeout.
        /// </summary>
        public void Sleep(TimeSpan timeout)
        { 
            // Example: 2 s at factor 4 sleeps 500 ms of real time.
            System.Threading.Thread.Sleep((int)(timeout.TotalMilliseconds / mAcceleration)); 
        }

        /// <summary>
        /// Gets the current time, with DateTime representation for millisecond precision.
        /// </summary>
        public DateTime Now
        {
            get
            {
                TimeSpan diff = (DateTime.Now - mStartDate); 
                // Real time elapsed since construction is scaled by the factor: 3 s real at factor
                // 10 reads as 30 s after mStartDate.
                TimeSpan newdiff = new TimeSpan(diff.Ticks * mAcceleration);
                return mStartDate + newdiff; 
            }
        }

        /// <summary>
        /// Gets a new timer
        /// </summary>
        /// <param name="callback">Callback to call</param>
        /// <param name="callbackParameter">Callback's parameter</param>
        /// <returns>New timer</returns>
        public IDriverTimer GetNewTimer(TimerCallback callback, object callbackParameter)
        {
            // The timer gets the same factor, so its periods stay consistent with Now.
            return new DriverTimer(callback, callbackParameter, mAcceleration);
        }
    }
}
