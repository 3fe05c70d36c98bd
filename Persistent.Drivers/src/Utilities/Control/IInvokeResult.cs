namespace Persistent.Drivers.Utilities.Control
{
    using System;

    /// <summary>
    /// Outcome of a request invoked on a dispatcher, available once it has run.
    /// </summary>
    public interface IInvokeResult
    {
        /// <summary>
        /// Gets the result of the dispatch.
        /// </summary>
        object Result { get; }

        /// <summary>
        /// Gets the exception thrown during the dispatch if any.
        /// </summary>
        Exception Exception { get; }

        bool HasCompleted();

        bool WaitForCompletion(int millisecondsTimeout);

        /// <summary>
        /// Rethrows on the caller's thread the exception the request raised, if any.
        /// </summary>
        void ThrowExceptionIfAny();

        event EventHandler<InvokeResultCompletedEventArgs> Completed;
    }
}
