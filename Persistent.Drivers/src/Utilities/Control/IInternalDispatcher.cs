namespace Persistent.Drivers.Utilities.Control
{
    using System;

    /// <summary>
    /// The request queues behind an active dispatcher, processed by its thread.
    /// </summary>
    internal interface IInternalDispatcher : IDisposable
    {
        /// <summary>
        /// Waits until a queue has a request ready, at most millisecondsTimeout.
        /// </summary>
        WaitAnyResult WaitAny(int millisecondsTimeout);

        bool ProcessNextRequest();

        bool ProcessNextTimedRequest();

        bool ProcessNextPeriodicRequest();

        IInvokeResult Invoke(DispatcherRequest request, params object[] args);

        IInvokeAtResult InvokeAt(DateTime time, DispatcherRequest request, params object[] args);

        IInvokePeriodicallyResult InvokePeriodically(TimeSpan period, bool startImmediately, DispatcherRequest request, params object[] args);

        IInvokePeriodicallyResult InvokePeriodically(TimeSpan period, TimeSpan safeDelay, bool startImmediately, DispatcherRequest request, params object[] args);

        event EventHandler<OnExceptionEventArgs> OnException;
    }
}
