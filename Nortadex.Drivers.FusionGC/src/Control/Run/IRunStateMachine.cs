/*
 * Gives access to a ServiceProvider and a user-side state machine typed on ICommunicationState.
 */
using Persistent.Drivers.Utilities.Control;
using Nortadex.Drivers.FusionGC.Control.Communication;

namespace Nortadex.Drivers.FusionGC.Control.Run
{
    public interface IRunStateMachine
    {
        ServiceProvider ServiceProvider { get; }
        IUserSideStateMachine<ICommunicationState> CommunicationStateMachine { get; }
    }
}
