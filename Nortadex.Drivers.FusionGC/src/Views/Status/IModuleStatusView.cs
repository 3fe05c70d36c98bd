/*
 * Defines one module's status panel. It has set-point/actual pairs for head pressure, column
 * temperature and injector temperature, text readouts for other heaters, a header icon, and
 * visibility.
 */
using Persistent.Drivers.Views;

namespace Nortadex.Drivers.FusionGC.Views.Status
{
    public interface IModuleStatusView
    {
        ISetPointActualView ColumnHeadPressureView { get; }
        ISetPointActualView ColumnTemperatureView { get; }
        ITextView ExternalColumnTemperatureView { get; }
        ITextView FlowManifoldHeaterView { get; }
        ISetPointActualView InjectorTemperatureView { get; }
        ITextView TCDTemperatureView { get; }
        IEnumView ModuleStatusHeaderIcon { get; }

        bool IsVisible { get; set; }
    }
}
