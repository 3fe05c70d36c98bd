namespace Persistent.Drivers.Utilities.Control
{
    /// <summary>
    /// Work run by a dispatcher on its own thread; its return value becomes the result of the invocation.
    /// </summary>
    public delegate object DispatcherRequest(params object[] args);
}
