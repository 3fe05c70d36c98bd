/*
 * Defines one module's method fields: injector, detector and column inputs, two TCD data rate
 * selectors, and a temperature program table. Group and display names can be set, truncation
 * notices go to the user, and the module can be enabled or disabled.
 */
using Persistent.Drivers.Views;

namespace Nortadex.Drivers.FusionGC.Views.Method
{
    public interface IModuleMethodView
    {
        ITextView InjectorTemperatureView { get; }
        ITextView InjectTimeView { get; }
        ITextView BackFlushTimeView { get; }        
        IEnumView TCDDataRateView { get; }
        IEnumView TCDDataRateView2 { get; }
        IEnumView TCDSensitivityView { get; }
        ITextView ColumnPressureView { get; }
        ITableWithButtonView ColumnTemperatureProgramView { get; }

        string InjectorGroupName { get; set; }
        string DetectorGroupName { get; set; }
        string ColumnGroupName { get; set; }
        string DisplayName { get; set; }

        void NotifyValueTruncatedToUser(string message);

        IBooleanView DisableModuleView { get; }
        void EnableDisableModule(bool enableModule);      
    }
}
