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
    }
}
