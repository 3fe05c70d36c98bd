namespace Nortadex.Drivers.FusionGC.Control.Run
{
    using Nortadex.Drivers.FusionGC.BusinessObjects;
    using Nortadex.Drivers.FusionGC.Control.Communication;

    /// <summary>The run state of download.</summary>
    internal class DownloadState : BaseRunState
    {
        /// <summary>Initializes a new instance of the DownloadState class.</summary>
        /// <param name="runStateMachine">The run state machine to run.</param>
        public DownloadState(IRunStateMachine runStateMachine)
            : base(runStateMachine)
        {
        }

        /// <summary>Gets the current run state type.</summary>
        /// <value>A RunState.</value>
        public override RunState CurrentRunStateType
        {
            get
            {
                // Entered when a download is requested while preparing for a run.
                return RunState.Download;
            }
        }

        /// <summary>Executes the 'enter state' action.</summary>
        public override void EnterState()
        {
            // Sends the method on entry; the heartbeat then waits for the device to report ready.
            Owner.CommunicationStateMachine.CurrentState.DownloadMethodSettings();
        }

        /// <summary>Determines whether device Is ready for run.</summary>
        /// <returns>True if device Is ready for run, false if not.</returns>
        public override bool IsDeviceReadyForRun()
        {
            return false;
        }

        /// <summary>Executes the heartbeat action.</summary>
        public override void Heartbeat()
        {
            base.Heartbeat();

            using (var instrumentParameters = Owner.ServiceProvider.Parameters.Lock)
            {
                // Goes back to Prerun once the refreshed status reports ready; ChangeState is
                // called while the lock is held.
                if (instrumentParameters.Parameters.Status.IsDeviceReadyForRun())
                {
                    ChangeState(new PrerunState(Owner));
                }
            }
        }

        /// <summary>Executes abortion of the run.</summary>
        public override void AbortRun()
        {
            ChangeState(new IdleState(Owner));
        }
    }
}
