namespace Nortadex.Drivers.FusionGC.Control.Run
{
    using System.Net;
    using Persistent.Drivers.Libraries.RCnet.Notification;
    using Nortadex.Drivers.FusionGC.Logs;

    /// <summary>The run state of idle.</summary>
    internal class IdleState : BaseRunState
    {
        /// <summary>Initializes a new instance of the IdleState class.</summary>
        /// <param name="runStateMachine">The run state machine to run.</param>
        public IdleState(IRunStateMachine runStateMachine)
            : base(runStateMachine)
        {
        }

        /// <summary>Gets the current run state type.</summary>
        /// <value>A RunState.</value>
        public override RunState CurrentRunStateType
        {
            get
            {
                return RunState.Idle;
            }
        }

        /// <summary>Executes the 'enter state' action.</summary>
        public override void EnterState()
        {
            // Notifies the data system before any base entry action.
            Owner.ServiceProvider.KernelEventDispatcher.KernelRunStateChanged(RunStateType.Idle);
            base.EnterState();
        }

        /// <summary>Initializes the device for run.</summary>
        public override void InitializeDeviceForRun()
        {
            // Initializing for a run always passes through Prerun.
            ChangeState(new PrerunState(Owner));
        }

        /// <summary>Executes abortion of the run.</summary>
        public override void AbortRun()
        {
            try
            {
                // No run is active here, so a web error from the abort is only logged.
                Owner.CommunicationStateMachine.CurrentState.AbortRun();
            }
            catch (WebException exception)
            {
                LogTraces.Driver.Info("IdleState.AbortRun - Aborting run which is not started - " + exception.ToString());
            }
        }
    }
}
