namespace Persistent.Drivers.Utilities.Control
{
    /// <summary>
    /// Class that implements IInvokeAtResult.
    /// </summary>
    internal class InvokeAtResult : InvokeResult, IInvokeAtResult
    {
        /// <summary>TimedRequest that owns this InvokeAtResult</summary>
        private TimedRequest mOwner;

        /// <summary>
        /// Creates a new InvokeAtResult instance.
        /// </summary>
        /// <param name="owner">TimedRequest that owns this InvokeAtResult</param>
        public InvokeAtResult(TimedRequest owner)
        {
            // The result holds its owning request so that Cancel can reach the queued entry.
            mOwner = owner;
        }

        /// <summary>
        /// Cancels the execution of this InvokeAtResult.
        /// </summary>
        public void Cancel()
        {
            // Cancel only marks the owner; the request stays queued and is skipped when it is
            // dequeued.
            mOwner.Cancel();
        }
    }
}
