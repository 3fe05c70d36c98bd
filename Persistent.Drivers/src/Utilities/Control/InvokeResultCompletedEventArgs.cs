/*
 * Event data for a finished invocation. It holds the returned object and the exception, both set
 * once in the constructor and read-only afterwards.
 */
namespace Persistent.Drivers.Utilities.Control
{
    using System;

    public class InvokeResultCompletedEventArgs : EventArgs
    {
        public InvokeResultCompletedEventArgs(object result, Exception exception)
        {
            Result = result;
            Exception = exception;
        }

        public object Result { get; private set; }

        public Exception Exception { get; private set; }
    }
}
