namespace Persistent.Drivers.Utilities
{
    using System;

    /// <summary>
    /// Timer handed out by a time server, armed and stopped by its user.
    /// </summary>
    public interface IDriverTimer : IDisposable
    {
        /// <summary>
        /// Arms the timer to fire after dueTime and then every period.
        /// </summary>
        void ChangeTimer(TimeSpan dueTime, TimeSpan period);

        /// <summary>
        /// Arms the timer to fire once after dueTime.
        /// </summary>
        void ChangeTimer(TimeSpan dueTime);

        /// <summary>
        /// Disarms the timer.
        /// </summary>
        void StopTimer();
    }
}
