using System;
using System.Threading;

namespace Persistent.Drivers.Utilities
{
    /// <summary>
    /// Precise timeserver implementation.
    /// Used to mimic the behaviour of the predefined system time server.
    /// </summary>
    public class Timeserver : ITimeserver
    {
        /// <summary>
        /// The current main server.
        /// This default server is only a 'dumb' Timeserver.
        /// Every timing-sensitive class should either use the timeserver provided by
        /// its constructor or this main server if no timeserver is needed.
        /// It is in fact an equivalent of the Singleton design pattern.
        /// </summary>
        public static ITimeserver MainServer
        {
            // This static field is shared by every caller; replacing it changes the time source
            // for all code that reads MainServer afterwards.
            get { return mMainServer; }
            set { mMainServer = value; }
        }

        /// <summary>
        /// Resets the main timeserver.
        /// </summary>
        public static void Reset()
        { mMainServer = new Timeserver(); }

        /// <summary>
        /// Sleeps for the amount given, with millisecond precision.
        /// </summary>
        public void Sleep(int millisecondsTimeout)
        { System.Threading.Thread.Sleep(millisecondsTimeout); }
        /// <summary>
        /// Sleeps for the given timeout.
        /// </summary>
        public void Sleep(TimeSpan timeout)
        { System.Threading.Thread.Sleep(timeout); }

        /// <summary>
        /// Gets the current time, with DateTime representation for millisecond precision.
        /// </summary>
        public DateTime Now
        {
            // Local wall-clock time, so it can jump with clock or daylight-saving changes.
            get { return DateTime.Now; }
        }

        /// <summary>
        /// Gets a new timer
        /// </summary>
        /// <param name="callback">Callback to call</param>
        /// <param name="callbackParameter">Callback's parameter</param>
        /// <returns>New timer</returns>
        public IDriverTimer GetNewTimer(TimerCallback callback, object callbackParameter)
        {
            // An acceleration factor of 1 makes the timer run at real speed.
            return new DriverTimer(callback, callbackParameter, 1);
        }

        /// <summary>
        /// Initialised to a real-time server so MainServer is never null unless a caller assigns
        /// null.
        /// </summary>
        private static ITimeserver mMainServer = new Timeserver();
    }
}
