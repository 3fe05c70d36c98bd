using Persistent.Drivers.Utilities.Control;

using Nortadex.Drivers.FusionGC.Control.Hardware;

namespace Nortadex.Drivers.FusionGC.Control.Communication
{
    /// <summary>
    /// This class is the heart of the driver. It holds the commandable for connecting to the
    /// instrument.
    /// </summary>
    internal class CommunicationStateMachine : StateMachine<ICommunicationState>, ICommunicationStateMachine
    {
            /// <summary>
            /// Connection state machine constructor.
            /// </summary>
            public CommunicationStateMachine(ServiceProvider serviceProvider)
                : this(serviceProvider, new HardwareLayerFactory()) 
            {
            }
            /// <summary>
            /// Create virtual machine.
            /// </summary>
            /// <param name="serviceProvider">The parameter service provider.</param>
            /// <param name="hardwareLayerFactory">The factory creating hardware layers.</param>
            public CommunicationStateMachine(ServiceProvider serviceProvider, IHardwareLayerFactory hardwareLayerFactory)
            {
                ServiceProvider = serviceProvider;
                HardwareLayerFactory = hardwareLayerFactory;
                // The machine always starts in the offline state; no connection exists before
                // ActivateCommunication.
                Initialize(new OfflineState(this));
            }

            #region Properties
            /// <summary>
            /// Communication machinery.
            /// </summary>
            public ServiceProvider ServiceProvider { get; private set; }
            /// <summary>
            /// The hardware layer in use.
            /// </summary>
            public IHardwareLayer HardwareLayer { get; set; }
            /// <summary>
            /// The hardware layer factory.
            /// </summary>
            public IHardwareLayerFactory HardwareLayerFactory { get; private set; }
            #endregion

            #region Dispose machinery
            /// <summary>
            /// Clean managed resources.
            /// </summary>
            /// <param name="cleanManaged">Indicate if managed resource have to be cleaned, i.e. release resources</param>
            protected override void Dispose(bool cleanManaged)
            {
                // The layer is cleared after disposing so a second Dispose call does not dispose
                // it again.
                if (cleanManaged && HardwareLayer != null)
                {
                    HardwareLayer.Dispose();
                    HardwareLayer = null;
                }
                // The base is disposed last, after the hardware layer is released.
                base.Dispose(cleanManaged);
            } 
            #endregion
    }
}
