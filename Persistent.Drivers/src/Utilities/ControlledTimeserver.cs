using System;
using System.Threading;

namespace Persistent.Drivers.Utilities
{
    /// <summary>
    /// Timeserver that can be controlled from the test framwork
    /// to synchronize its execution and set date and time.
    /// </summary>
    public class ControlledTimeserver: ITimeserver, IDisposable
    {
        private DateTime mNow;
        private object mLock;
        /// <summary>
        /// Event from the main application to signal
        /// the end of the simulation loop.
        /// </summary>
        public EventWaitHandle SignalEvent { get; set; }
        /// <summary>
        /// Event from the simulator to wait
        /// the end of the simulation loop.
        /// </summary>
        public EventWaitHandle WaitOnEvent { get; private set; }

        /// <summary>
        /// Initial contructor.
        /// </summary>
        /// <param name="initialTime">Initial time value.</param>
        public ControlledTimeserver(DateTime initialTime)
        {
            mNow = initialTime;
            mLock = new object();
            // AutoReset: each Set releases one waiting simulator thread and then resets itself.
            WaitOnEvent = new EventWaitHandle(false, EventResetMode.AutoReset);
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ControlledTimeserver()
            : this(DateTime.Now) { }

        /// <summary>
        /// This method must be called to increment the time handled by the fake timeserver.
        /// </summary>
        /// <param name="value">Value to increment the time by.</param>
        public void IncrementTime(TimeSpan value)
        {
            lock (mLock)
            {
                // Now changes only here; Sleep never advances it.
                mNow+=value;
            }
            // Raised outside the lock so handlers may read Now freely.
            DoTimeChanged();
        }

        /// <summary>
        /// Launch TimeChanged event
        /// </summary>
        private void DoTimeChanged()
        {
            if (TimeChanged != null)
            {
                TimeChanged(this, new EventArgs());
            }
        }

        #region ITimeserver Members
        /// <summary>
        /// Event launch when time change.
        /// </summary>
        public event EventHandler<EventArgs> TimeChanged;

        /// <summary>
        /// End of the simulation loop when the timeserver sleeps.
        /// </summary>
        public void Sleep(int millisecondsTimeout)
        {
            if (WaitOnEvent != null)
            {
                // Tells the test framework that the simulated loop has reached a sleep point; the
                // requested duration is ignored.
                WaitOnEvent.Set();
            }
            if (SignalEvent != null)
            {
                // Blocks until the test side signals the next step. With SignalEvent unset, Sleep
                // returns at once.
                SignalEvent.WaitOne();
            }
        }

        /// <summary>
        /// End of the simulation loop when the timeserver sleeps.
        /// </summary>
        public void Sleep(TimeSpan timeout)
        {
            if (WaitOnEvent != null)
            {
                // Same handshake as the integer overload; the timeout value is not used.
                WaitOnEvent.Set();
            }
            if (SignalEvent != null)
            {
                SignalEvent.WaitOne();
            }
        }

        /// <summary>
        /// Gets the current time (incremented by the user).
        /// </summary>
        public DateTime Now
        {
            get { lock (mLock) return mNow; }
        }

        /// <summary>
        /// Gets a new ControlledTimer
        /// </summary>
        /// <param name="callback">Timer callback</param>
        /// <param name="callbackParameter">Callback's parameter</param>
        /// <returns>New controlled timer</returns>
        public IDriverTimer GetNewTimer(TimerCallback callback, object callbackParameter)
        {
            // No timer is produced, so callers get null from this server.
            return null;
        }

        #endregion

        #region IDisposable Members

        protected virtual void Dispose(bool cleanManaged)
        {
            if (cleanManaged && SignalEvent != null)
            {
                // Setting the signal releases any thread still blocked in Sleep so it can finish.
                // The event itself is owned by whoever assigned it and is not closed here.
                SignalEvent.Set();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // There is no finalizer in this class, so this call has no finalizer to suppress.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
