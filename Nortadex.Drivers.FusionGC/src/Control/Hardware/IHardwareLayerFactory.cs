using System;
using Nortadex.Drivers.FusionGC.Control.Communication;

namespace Nortadex.Drivers.FusionGC.Control.Hardware
{
    /// <summary>
    /// Hardware layer factory interface.
    /// </summary>
    public partial interface IHardwareLayerFactory : IDisposable
    {
        /// <summary>
        /// Creates the error logger.
        /// </summary>
        /// <returns>Instance of error logger.</returns>
        IErrorManager CreateErrorLogger();

        /// <summary>
        /// Creates the HardwareLayer.
        /// </summary>
        /// <returns>Instance of hardware layer.</returns>
        IHardwareLayer CreateHardwareLayer();
    }
}
