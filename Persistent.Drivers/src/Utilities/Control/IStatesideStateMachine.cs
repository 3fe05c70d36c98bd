namespace Persistent.Drivers.Utilities.Control
{
    /// <summary>
    /// The face of a state machine its states use to move it to another state.
    /// </summary>
    public interface IStatesideStateMachine<T> where T : class
    {
        void ChangeState(T newState);
    }
}
