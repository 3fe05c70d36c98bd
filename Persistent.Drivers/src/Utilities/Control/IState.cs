namespace Persistent.Drivers.Utilities.Control
{
    /// <summary>
    /// A state of a state machine, told when the machine enters and leaves it.
    /// </summary>
    public interface IState
    {
        void EnterState();

        void LeaveState();
    }
}
