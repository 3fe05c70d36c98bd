namespace Persistent.Drivers.Utilities.Control
{
    using System;

    /// <summary>
    /// Handle on a periodic request: reports every run and stops it when canceled.
    /// </summary>
    public interface IInvokePeriodicallyResult
    {
        void Cancel();

        event EventHandler<InvokePeriodicallyResultCompletedOnceEventArgs> CompletedOnce;
    }
}
