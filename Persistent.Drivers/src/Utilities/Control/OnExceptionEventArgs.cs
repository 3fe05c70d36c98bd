/*
 * Event data carrying one caught exception, set in the constructor and read-only to handlers.
 */
namespace Persistent.Drivers.Utilities.Control
{
    using System;

    public class OnExceptionEventArgs : EventArgs
    {     
        public OnExceptionEventArgs(Exception ex)
        {
            CaughtException = ex;
        }

        public Exception CaughtException { get; private set; }
    }
}
