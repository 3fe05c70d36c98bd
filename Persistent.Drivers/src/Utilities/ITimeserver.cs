using System;
using System.Threading;

namespace Persistent.Drivers.Utilities
{
    /// <summary>
    /// Replaceable source of time: real, accelerated or driven by a test.
    /// </summary>
    public interface ITimeserver
    {
        /// <summary>
        /// Sleeps for the amount given, in milliseconds.
        /// </summary>
        void Sleep(int millisecondsTimeout);

        /// <summary>
        /// Sleeps for the given timeout.
        /// </summary>
        void Sleep(TimeSpan timeout);

        /// <summary>
        /// Gets the current time of this server.
        /// </summary>
        DateTime Now { get; }

        /// <summary>
        /// Gets a new timer running on the time of this server.
        /// </summary>
        /// <param name="callback">Callback to call</param>
        /// <param name="callbackParameter">Callback's parameter</param>
        /// <returns>New timer</returns>
        IDriverTimer GetNewTimer(TimerCallback callback, object callbackParameter);
    }
}
