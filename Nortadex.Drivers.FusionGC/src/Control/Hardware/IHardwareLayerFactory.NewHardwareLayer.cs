/*
 * Adds to the partial factory interface a method returning a new hardware layer.
 */
namespace Nortadex.Drivers.FusionGC.Control.Hardware
{
    public partial interface IHardwareLayerFactory
    {
        IHardwareLayer CreateNewHardwareLayer();
    }
}
