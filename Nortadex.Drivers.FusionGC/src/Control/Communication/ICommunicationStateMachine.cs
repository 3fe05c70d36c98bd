using Nortadex.Drivers.FusionGC.BusinessObjects;
using Nortadex.Drivers.FusionGC.Control.Hardware;

namespace Nortadex.Drivers.FusionGC.Control.Communication
{
    /// <summary>
    /// Contract for the object that owns the current communication state; it holds the hardware
    /// layer in use and the factory that creates a new one, so states can swap the layer.
    /// </summary>
    public interface ICommunicationStateMachine
    {
        /// <summary>
        /// Gets the service provider.
        /// </summary>
        ServiceProvider ServiceProvider { get; }

        /// <summary>
        /// Gets or sets the hardware layer.
        /// </summary>
        /// <value>The hardware layer.</value>
        IHardwareLayer HardwareLayer { get; set; }

        /// <summary>
        /// Gets the hardware layer factory.
        /// </summary>
        /// <value>The hardware layer factory.</value>
        IHardwareLayerFactory HardwareLayerFactory { get; }
    }
}
