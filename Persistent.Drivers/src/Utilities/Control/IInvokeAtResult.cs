namespace Persistent.Drivers.Utilities.Control
{
    /// <summary>
    /// Outcome of a request invoked at a given time, which can be canceled before it runs.
    /// </summary>
    public interface IInvokeAtResult : IInvokeResult
    {
        void Cancel();
    }
}
