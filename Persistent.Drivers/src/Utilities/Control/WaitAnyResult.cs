namespace Persistent.Drivers.Utilities.Control
{
    using System;

    /// <summary>
    /// The request queues found ready by a wait, as flags.
    /// </summary>
    [Flags]
    public enum WaitAnyResult
    {
        None = 0,
        OneShotRequest = 1,
        TimedRequest = 2,
        PeriodicRequest = 4
    }
}
