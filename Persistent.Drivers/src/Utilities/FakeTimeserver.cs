using System;
using System.Threading;

namespace Persistent.Drivers.Utilities
{
    /// <summary>
    /// A fake timeserver is used in case of simulation.
    /// It does not actually sleep, just increment internal time and return it.
    /// </summary>
    public class FakeTimeserver : ITimeserver
    {
        private DateTime mNow;
        private object mLock;

        /// <summary>
        /// Initial contructor.
        /// </summary>
        /// <param name="initialTime">Initial time value.</param>
        public FakeTimeserver(DateTime initialTime)
        {
            mNow = initialTime;
            mLock = new object();
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public FakeTimeserver()
            : this(DateTime.Now) { }

        /// <summary>
        /// This method must be called to increment the time handled by the fake timeserver.
        /// </summary>
        /// <param name="value">Value to increment the time by.</param>
        public void IncrementTime(TimeSpan value)
        {
            lock (mLock)
            {
                // Time moves only through this method; Sleep never advances it.
                mNow+=value;
            }
            // The event is raised outside the lock, so handlers may read Now without deadlocking.
            DoTimeChanged();
        }

        /// <summary>
        /// Launch TimeChanged event
        /// </summary>
        private void DoTimeChanged()
        {
            if (TimeChanged != null)
            {
                // The handler is checked and invoked through the field, so a handler removed on
                // another thread between these steps can leave it null.
                TimeChanged(this, new EventArgs());
            }
        }
        #region ITimeserver Members

        public event EventHandler<EventArgs> TimeChanged;

        /// <summary>
        /// Does not sleep.
        /// </summary>
        public void Sleep(int millisecondsTimeout)
        { }
        /// <summary>
        /// Does not sleep.
        /// </summary>
        public void Sleep(TimeSpan timeout)
        { }

        /// <summary>
        /// Gets the current time (incremented by the user).
        /// </summary>
        public DateTime Now
        {
            // Locked so a DateTime read is not torn by a concurrent IncrementTime.
            get { lock (mLock) return mNow; }
        }

        /// <summary>
        /// Gets a new FakeTimer
        /// </summary>
        /// <param name="callback">Timer callback</param>
        /// <param name="callbackParameter">Callback's parameter</param>
        /// <returns>New fake timer</returns>
        public IDriverTimer GetNewTimer(TimerCallback callback, object callbackParameter)
        {
            // The fake timer receives this server, presumably to follow TimeChanged rather than
            // real time.
            DriverTimerFake timer = new DriverTimerFake(callback, callbackParameter, this);

            return timer;
        }
        #endregion
    }
}
