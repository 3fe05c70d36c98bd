namespace Persistent.Drivers.Utilities.Control
{
    /// <summary>
    /// A state machine, seen both by its users and by its states.
    /// </summary>
    public interface IStateMachine<T> : IUserSideStateMachine<T>, IStatesideStateMachine<T> where T : class
    {
        void Initialize(T initialState);
    }
}
