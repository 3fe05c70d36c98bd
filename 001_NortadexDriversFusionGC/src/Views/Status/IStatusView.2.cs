using System;
using Persistent.Drivers.Views;

namespace Nortadex.Drivers.FusionGC.Views.Status
{
    /// <summary>
    /// Disposable because it holds the status views of up to four modules.
    /// </summary>
    public interface IStatusView : IDisposable
    {
        IModuleStatusView ModuleAStatusView { get; }
        IModuleStatusView ModuleBStatusView { get; }
        IModuleStatusView ModuleCStatusView { get; }
        IModuleStatusView ModuleDStatusView { get; }

        IEnumView StatusGroupIcon { get; }

        ISetPointActualView RuntimeView { get; }
        ISetPointActualView InletTemperatureView { get; }

        /// <summary>
        /// Shows the current communication state as text.
        /// </summary>
        ITextView CommunicationStateView { get; }
        ITextView ConsolidatedStatusView { get; }

        void ShowHelp();
    }
}
