/*
 * Holds the run-side state machine, which starts in IdleState and gives its states access to the
 * shared ServiceProvider and to a communication state machine that it owns. Disposing it with
 * managed cleanup also disposes that communication machine before the base cleanup runs.
 */
using Nortadex.Drivers.FusionGC.Control.Communication;
using Nortadex.Drivers.FusionGC.Logs;
using Persistent.Drivers.Utilities.Control;

namespace Nortadex.Drivers.FusionGC.Control.Run
{
    internal class RunStateMachine : StateMachine<IRunState> , IRunStateMachine
    {
        public ServiceProvider ServiceProvider { get; private set; }

        public IUserSideStateMachine<ICommunicationState> CommunicationStateMachine
        {
            get;
            private set;
        }

        public RunStateMachine(ServiceProvider serviceProvider)
            : this(serviceProvider, new CommunicationStateMachine(serviceProvider))
        {
        }

        /// <summary>
        /// Lets a caller supply the communication machine; the one-argument constructor instead
        /// builds a CommunicationStateMachine from the same service provider.
        /// </summary>
        public RunStateMachine(ServiceProvider serviceProvider, IUserSideStateMachine<ICommunicationState> communicationStateMachine)
        {
            LogTraces.Driver.Trace("RunStateMachine.RunStateMachine()");
            ServiceProvider = serviceProvider;
            CommunicationStateMachine = communicationStateMachine;
            Initialize(new IdleState(this));
        }

        protected override void Dispose(bool cleanManaged)
        {
            if (cleanManaged)
            {
                CommunicationStateMachine.Dispose();
            }

            base.Dispose(cleanManaged);
        }
        
    }
}
