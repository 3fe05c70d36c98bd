/*
 * Defines the configuration screen as text, table, enum and boolean subviews, plus validation,
 * edit locking and help. Driver requests leave through the DriverRequest event, and an XML
 * response string comes in through DriverRequestResponse. Retrieved configuration and changes to
 * the IP address or host name choice are raised as events.
 */
using System;
using Persistent.Drivers.Views;

namespace Nortadex.Drivers.FusionGC.Views.Configuration
{
    public interface IConfigurationView
    {
        void ShowHelp();
        bool IsValid();
        void SetEditionAllowed(bool editionAllowed);
        ITextView IPAddressView { get;}
        ITextView PartNumberView { get; }
        ITextView SerialNumberView { get; }
        ITextView NumberOfModulesView { get; }
        ITextView IntegratedSampleInstalledView { get; }
        ITableView GeneralModuleInformationView { get; }
        ITableView SpecificModuleConfigurationView { get; }
        IEnumView C1GasConnectorView { get; }
        IEnumView C2GasConnectorView { get; }
        IEnumView C3GasConnectorView { get; }
        IEnumView C4GasConnectorView { get; }

        IBooleanView C2ConnectedGasView { get; }
        IBooleanView C4ConnectedGasView { get; }

        event EventHandler<DriverRequestEventArgs> DriverRequest;
        event EventHandler<ConfigurationEventArgs> ConfigurationRetrieved;

        void DriverRequestResponse(string xmlResponse);

        IEnumView PressureUnitView { get; } 
        ITextView RemoteIOBoardView { get; }

        ITextView HostNameView { get; }

        event EventHandler<UseIPAddressEventArgs> UseIPAddressSelectionChanged;

        /// <summary>
        /// Passing true selects the IP address option, and false selects host name.
        /// </summary>
        void SetUseIPAddressHostNameSelection(bool isIPAddressSelected);        
    }
}
