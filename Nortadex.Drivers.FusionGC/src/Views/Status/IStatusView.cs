using Persistent.Drivers.Views;

namespace Nortadex.Drivers.FusionGC.Views.Status
{
    /// <summary>
    /// Instrument status view configuration.
    /// </summary>
    /// <remarks>The order is very important and will have to match the order
    /// on the instrument itself.</remarks>
    public partial interface IStatusView
    {
        /// <summary>
        /// Gets the module A status views.
        /// </summary>
        /// <value>The module status views.</value>
        IModuleStatusView ModuleAStatusView { get; }

        /// <summary>
        /// Gets the module B status views.
        /// </summary>
        /// <value>The module status views.</value>
        IModuleStatusView ModuleBStatusView { get; }

        /// <summary>
        /// Gets the module C status views.
        /// </summary>
        /// <value>The module status views.</value>
        IModuleStatusView ModuleCStatusView { get; }

        /// <summary>
        /// Gets the module D status views.
        /// </summary>
        /// <value>The module status views.</value>
        IModuleStatusView ModuleDStatusView { get; }

        /// <summary>
        /// Gets the communication state view.
        /// </summary>
        /// <value>The communication state view.</value>
        ITextView CommunicationStateView { get; }

        /// <summary>
        /// Gets the injector temperature view.
        /// </summary>
        /// <value>The injector temperature view.</value>
        ISetPointActualView InletTemperatureView { get; }

        /// <summary>
        /// Gets the run time view.
        /// </summary>
        /// <value>The run time view.</value>
        ISetPointActualView RuntimeView { get; }

        /// <summary>
        /// Gets the instrument status group icon.
        /// </summary>
        /// <value>The instrument status group icon.</value>
        IEnumView StatusGroupIcon { get; }

        /// <summary>
        /// Gets the status view.
        /// </summary>
        /// <value>The status view.</value>
        ITextView ConsolidatedStatusView { get; }
    }
}
