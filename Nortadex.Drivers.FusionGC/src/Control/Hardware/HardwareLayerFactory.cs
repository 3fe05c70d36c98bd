using Nortadex.Drivers.FusionGC.Control.Communication;

namespace Nortadex.Drivers.FusionGC.Control.Hardware
{
    /// <summary>A hardware layer factory.</summary>
    public class HardwareLayerFactory : IHardwareLayerFactory
    {
        /// <summary>Creates new hardware layer.</summary>
        /// <returns>The new new hardware layer.</returns>
        public IHardwareLayer CreateNewHardwareLayer()
        {
            // Every call returns a fresh, unshared hardware layer.
            return new HardwareLayer();
        }

        /// <summary>The same as <see cref="CreateNewHardwareLayer"/>.</summary>
        public IHardwareLayer CreateHardwareLayer()
        {
            return CreateNewHardwareLayer();
        }

        /// <summary>Creates the error logger.</summary>
        public IErrorManager CreateErrorLogger()
        {
            return new ErrorManager();
        }

        /// <summary>Nothing to release.</summary>
        public void Dispose()
        {
        }
    }
}
