namespace Persistent.Drivers.Utilities.Control
{
    using System;

    /// <summary>
    /// The face of a state machine shown to its observers: the current state and its changes.
    /// </summary>
    public interface IUserSideStateMachine<T> : IDisposable where T : class
    {
        T CurrentState { get; }

        event EventHandler<StateChangedEventArgs<T>> StateChanged;
    }
}
