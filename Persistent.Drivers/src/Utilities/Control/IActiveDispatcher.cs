namespace Persistent.Drivers.Utilities.Control
{
    using System;

    /// <summary>
    /// Work queue with its own thread, on which one-shot, timed and periodic requests run.
    /// </summary>
    public interface IActiveDispatcher : IDisposable
    {
        /// <summary>
        /// Starts the dispatcher thread.
        /// </summary>
        void Start();

        void WaitForCompletion();

        bool WaitForCompletion(int millisecondsTimeout);

        IInvokeResult Invoke(DispatcherRequest request, params object[] args);

        IInvokeAtResult InvokeAt(DateTime time, DispatcherRequest request, params object[] args);

        IInvokePeriodicallyResult InvokePeriodically(TimeSpan period, bool startImmediately, DispatcherRequest request, params object[] args);

        IInvokePeriodicallyResult InvokePeriodically(TimeSpan period, TimeSpan safeDelay, bool startImmediately, DispatcherRequest request, params object[] args);

        /// <summary>
        /// Raised on the dispatcher thread when a request throws.
        /// </summary>
        event EventHandler<OnExceptionEventArgs> OnException;
    }
}
