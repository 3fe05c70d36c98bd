/*
 * Binds a ConfigurationParameters object to an IConfigurationView. Connect pairs each parameter
 * with its view control through a presenter, adds two controllers for the C2 and C4 connected
 * flags, and subscribes to view and parameter events. When a gas connector or connected flag
 * changes, handlers rewrite the matching rows of the module carrier gas table. When configuration
 * XML arrives, it is deserialized and the carrier controls are enabled according to the installed
 * module count. Disconnect undoes Connect; both Connect and Dispose call it, so the presenter can
 * be reconnected to new objects.
 */
#region Using Directives

using System;
using System.Diagnostics.CodeAnalysis;

using Nortadex.Drivers.FusionGC.BusinessObjects;
using Nortadex.Drivers.FusionGC.Logs;
using Nortadex.Drivers.FusionGC.Resource;
using Nortadex.Drivers.FusionGC.Views.Configuration;

using Persistent.Drivers.Parameters;
using Persistent.Drivers.Presenters;

#endregion

namespace Nortadex.Drivers.FusionGC.Presenters
{
    internal class ConfigurationPresenter : IDisposable
    {
        #region Constructors

        /// <summary>
        /// Only delegates to Connect; because mView is still null here, the Disconnect at the start
        /// of Connect does nothing on this first call.
        /// </summary>
        public ConfigurationPresenter(
            ConfigurationParameters configurationParameters,
            IConfigurationView configurationView)
        {
            Connect(
                configurationParameters,
                configurationView);
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Disconnects any previous pair first, so the old presenters are disposed and the old
        /// handlers removed before the fields are overwritten. Every parameter, view and
        /// configuration.ModuleConfiguration is dereferenced below, so none of them may be null.
        /// </summary>
        public void Connect(
            ConfigurationParameters configuration,
            IConfigurationView view)
        {
            this.Disconnect();
            this.mConfiguration = configuration;
            this.mView = view;

            this.mIPAddressPresenter =
                new StringPresenter(
                    configuration.IPAddress,
                    view.IPAddressView);

            this.mPartNumberPresenter =
                new StringPresenter(
                    configuration.PartNumber,
                    view.PartNumberView);

            this.mSerialNumberPresenter =
                new StringPresenter(
                    configuration.SerialNumber,
                    view.SerialNumberView);

            this.mNumberOfModulesPresenter =
                new NumericalPresenter<Int32>(
                    configuration.NumberOfModulesInstalled,
                    view.NumberOfModulesView);

            this.mIntegratedSampleConditionerPresenter =
                new StringPresenter(
                    configuration.IntegratedSampleConditionerInstalled,
                    view.IntegratedSampleInstalledView);

            this.mGeneralModuleInformationTablePresenter =
                new TablePresenter(
                    view.GeneralModuleInformationView,
                    configuration.ModuleConfiguration.GeneralModuleInformationTablePresenter);

            this.mSpecificModuleConfigurationTablePresenter =
                new TablePresenter(
                    view.SpecificModuleConfigurationView,
                    configuration.ModuleConfiguration.SpecificModuleConfigurationTablePresenter);

            this.mC2ConnectedToGasPresenter =
                new BooleanPresenter(
                    configuration.C2ConnectedGas,
                    view.C2ConnectedGasView);

            this.mC4ConnectedToGasPresenter =
                new BooleanPresenter(
                    configuration.C4ConnectedGas,
                    view.C4ConnectedGasView);

            this.mC1GasConnectorPresenter =
                new EnumPresenter(
                    configuration.C1GasConnector,
                    view.C1GasConnectorView);

            this.mC2GasConnectorPresenter =
                new EnumPresenter(
                    configuration.C2GasConnector,
                    view.C2GasConnectorView);

            this.mC3GasConnectorPresenter =
                new EnumPresenter(
                    configuration.C3GasConnector,
                    view.C3GasConnectorView);

            this.mC4GasConnectorPresenter =
                new EnumPresenter(
                    configuration.C4GasConnector,
                    view.C4GasConnectorView);


            // Each controller gets a connected flag and the single connector view that goes with
            // it.
            this.mC2EnableDisableController =
                new EnableDisableController(
                    configuration.C2ConnectedGas,
                    new Persistent.Drivers.Views.IView[] { view.C2GasConnectorView });

            this.mC4EnableDisableController =
                new EnableDisableController(
                    configuration.C4ConnectedGas,
                    new Persistent.Drivers.Views.IView[] { view.C4GasConnectorView });

            this.mPressureUnitPresenter =
                new EnumPresenter(
                    configuration.PressureDisplayUnit,
                    view.PressureUnitView);

            this.mRemoteIOBoardPresenter =
                new StringPresenter(
                    configuration.RemoteIOBoard,
                    view.RemoteIOBoardView);

            // The view raises ConfigurationRetrieved with XML. The parameter ValueChanged
            // subscriptions that follow keep the carrier gas rows in step with the connector
            // selections.
            this.mView.ConfigurationRetrieved +=
                new EventHandler<ConfigurationEventArgs>(
                    View_ConfigurationRetrieved);

            this.mConfiguration.C1GasConnector.ValueChanged +=
                new EventHandler<EnumValueChangedEventArgs>(
                    C1GasConnector_ValueChanged);

            this.mConfiguration.C2ConnectedGas.ValueChanged +=
                new EventHandler<BooleanValueChangedEventArgs>(
                    C2ConnectedGas_ValueChanged);

            this.mConfiguration.C3GasConnector.ValueChanged +=
                new EventHandler<EnumValueChangedEventArgs>(
                    C3GasConnector_ValueChanged);

            this.mConfiguration.C2GasConnector.ValueChanged +=
                new EventHandler<EnumValueChangedEventArgs>(
                    C2GasConnector_ValueChanged);

            this.mConfiguration.C4ConnectedGas.ValueChanged +=
                new EventHandler<BooleanValueChangedEventArgs>(
                    C4ConnectedGas_ValueChanged);
            
            this.mConfiguration.C4GasConnector.ValueChanged +=
                new EventHandler<EnumValueChangedEventArgs>(
                    C4GasConnector_ValueChanged);
      
            this.mHostNamePresenter =
                new StringPresenter(
                    mConfiguration.HostName, 
                    this.mView.HostNameView);


            // UseIPAddress is kept in step both ways: the view's selection event writes the
            // parameter, and the parameter's change event pushes the value back to the view.
            mConfiguration.UseIPAddress.ValueChanged +=
                new EventHandler<BooleanValueChangedEventArgs>(UseIPAddress_ValueChanged);

            mView.UseIPAddressSelectionChanged +=
                new EventHandler<UseIPAddressEventArgs>(View_UseIPAddressSelectionChanged);
        }



        public void Disconnect()
        {
            // mView doubles as the connected flag. It is null before the first Connect and after a
            // Disconnect, so a repeated Disconnect skips this block.
            if (this.mView != null)
            {
                // The table presenters and the event handlers added in Connect are released here
                // as well.
                this.mView.ConfigurationRetrieved -=
                    new EventHandler<ConfigurationEventArgs>(View_ConfigurationRetrieved);
                // Removing handlers with fresh delegate instances works because .NET delegates
                // compare equal when they wrap the same method on the same target.
                this.mConfiguration.C1GasConnector.ValueChanged -=
                    new EventHandler<EnumValueChangedEventArgs>(C1GasConnector_ValueChanged);
                this.mConfiguration.C2ConnectedGas.ValueChanged -=
                    new EventHandler<BooleanValueChangedEventArgs>(C2ConnectedGas_ValueChanged);
                this.mConfiguration.C3GasConnector.ValueChanged -=
                    new EventHandler<EnumValueChangedEventArgs>(C3GasConnector_ValueChanged);
                this.mConfiguration.C2GasConnector.ValueChanged -=
                    new EventHandler<EnumValueChangedEventArgs>(C2GasConnector_ValueChanged);
                this.mConfiguration.C4ConnectedGas.ValueChanged -=
                    new EventHandler<BooleanValueChangedEventArgs>(C4ConnectedGas_ValueChanged);
                this.mConfiguration.C4GasConnector.ValueChanged -=
                    new EventHandler<EnumValueChangedEventArgs>(C4GasConnector_ValueChanged);
                this.mConfiguration.UseIPAddress.ValueChanged -=
                    new EventHandler<BooleanValueChangedEventArgs>(UseIPAddress_ValueChanged);
                this.mView.UseIPAddressSelectionChanged -=
                    new EventHandler<UseIPAddressEventArgs>(View_UseIPAddressSelectionChanged);
                this.mGeneralModuleInformationTablePresenter.Dispose();
                this.mSpecificModuleConfigurationTablePresenter.Dispose();
                this.mIPAddressPresenter.Dispose();
                this.mPartNumberPresenter.Dispose();
                this.mSerialNumberPresenter.Dispose();
                this.mNumberOfModulesPresenter.Dispose();
                this.mIntegratedSampleConditionerPresenter.Dispose();
                this.mC1GasConnectorPresenter.Dispose();
                this.mC2ConnectedToGasPresenter.Dispose();
                this.mC2GasConnectorPresenter.Dispose();
                this.mC3GasConnectorPresenter.Dispose();
                this.mC4ConnectedToGasPresenter.Dispose();
                this.mC4GasConnectorPresenter.Dispose();
                this.mC2EnableDisableController.Dispose();
                this.mC4EnableDisableController.Dispose();
                this.mPressureUnitPresenter.Dispose();
                this.mRemoteIOBoardPresenter.Dispose();
                this.mHostNamePresenter.Dispose();

                // The references are cleared last so that a second Disconnect does not dispose the
                // presenters again.
                this.mView = null;
                this.mConfiguration = null;
            }
        }



        /// <summary>
        /// Unlike View_ConfigurationRetrieved, this does not save and restore the pressure display
        /// unit, so that unit ends up wherever Deserialize leaves it.
        /// </summary>
        public void ConfigurationRetrieved(string configurationXml)
        {
            this.SetControlBasedOnConfiguration(configurationXml);
        }


        #endregion Public Members

        #region Destructor

        /// <summary>
        /// Dispose(false) does nothing, so finalization never disconnects; only an explicit Dispose
        /// removes the handlers and disposes the presenters.
        /// </summary>
        ~ConfigurationPresenter()
        {
            this.Dispose(false);
        }

        #endregion Destructor

        #region IDisposable Implementation

        public void Dispose()
        {
            this.Dispose(true);

            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool cleanManaged)
        {
            if (cleanManaged)
            {
                this.Disconnect();
            }
        }

        #endregion IDisposable Implementation



        private void View_UseIPAddressSelectionChanged(object sender, UseIPAddressEventArgs e)
        {
            mConfiguration.UseIPAddress.Value = e.UseIPAddress;

            // When the host name is selected instead of the IP address,
            // reset an IP address with invalid syntax to 0.0.0.0.
            if (!e.UseIPAddress)
            {
                // The IP text is checked only when switching to host name; switching to IP address
                // leaves the text as typed.
                if (!IsIPWithValidSyntax())
                {
                    mView.IPAddressView.Value = "0.0.0.0";
                }
            }
        }

        /// <summary>
        /// Tests the text currently shown in the view, not the parameter's stored value, against
        /// the IP address parameter's Mask.
        /// </summary>
        private bool IsIPWithValidSyntax()
        {
            return mConfiguration.IPAddress.Mask.IsMatch(mView.IPAddressView.Value);
        }

        /// <summary>
        /// Reads the parameter rather than e, so the view shows whatever value the configuration
        /// holds after the change.
        /// </summary>
        private void UseIPAddress_ValueChanged(object sender, BooleanValueChangedEventArgs e)
        {
            mView.SetUseIPAddressHostNameSelection(mConfiguration.UseIPAddress.Value);
        }

        /// <summary>
        /// Module 4 (row 3) uses the C4 gas when C4 is connected.
        /// </summary>
        private void C4GasConnector_ValueChanged(object sender, EnumValueChangedEventArgs e)
        {
            // When C4 is not connected, row 3 follows C3 instead, so a C4 connector change is
            // ignored here and C3GasConnector_ValueChanged owns that row.
            if (this.mConfiguration.C4ConnectedGas.Value)
            {
                this.mConfiguration.ModuleConfiguration.ModuleCarrierGas.SetValue(
                    3,
                    ConfigurationParameters.GetResourceStringForCarrierGas(this.mConfiguration.C4GasConnector.ValueAsEnum));
            }
        }

        /// <summary>
        /// Row 3 takes C4's gas when C4 is connected and falls back to C3's gas otherwise. For
        /// example, unchecking C4 copies C3's carrier gas string into row 3. The row is written
        /// whatever the installed module count.
        /// </summary>
        private void C4ConnectedGas_ValueChanged(object sender, BooleanValueChangedEventArgs e)
        {
            if (this.mConfiguration.C4ConnectedGas.Value)
            {
                this.mConfiguration.ModuleConfiguration.ModuleCarrierGas.SetValue(
                    3,
                    ConfigurationParameters.GetResourceStringForCarrierGas(this.mConfiguration.C4GasConnector.ValueAsEnum));
            }
            else
            {
                this.mConfiguration.ModuleConfiguration.ModuleCarrierGas.SetValue(
                    3,
                    ConfigurationParameters.GetResourceStringForCarrierGas(this.mConfiguration.C3GasConnector.ValueAsEnum));
            }
        }

        /// <summary>
        /// Module 2 (row 1) uses the C2 gas when C2 is connected.
        /// </summary>
        private void C2GasConnector_ValueChanged(object sender, EnumValueChangedEventArgs e)
        {
            // When C2 is not connected, row 1 follows C1 and is written by
            // C1GasConnector_ValueChanged instead.
            if (this.mConfiguration.C2ConnectedGas.Value)
            {
                this.mConfiguration.ModuleConfiguration.ModuleCarrierGas.SetValue(
                    1,
                    ConfigurationParameters.GetResourceStringForCarrierGas(this.mConfiguration.C2GasConnector.ValueAsEnum));
            }
        }

        /// <summary>
        /// Row 2 always takes C3's gas. Row 3 then copies C3's gas only if more than three modules
        /// are installed and C4 is not connected, and becomes NA with three or fewer modules. It is
        /// left unchanged with four or more modules and C4 connected, because C4 then owns it.
        /// </summary>
        private void C3GasConnector_ValueChanged(object sender, EnumValueChangedEventArgs e)
        {
            this.mConfiguration.ModuleConfiguration.ModuleCarrierGas.SetValue(
                2,
                ConfigurationParameters.GetResourceStringForCarrierGas(this.mConfiguration.C3GasConnector.ValueAsEnum));

            if (this.mConfiguration.NumberOfModulesInstalled.Value > 3 && !this.mConfiguration.C4ConnectedGas.Value)
            {
                this.mConfiguration.ModuleConfiguration.ModuleCarrierGas.SetValue(
                    3,
                    ConfigurationParameters.GetResourceStringForCarrierGas(this.mConfiguration.C3GasConnector.ValueAsEnum));
            }
            else if (this.mConfiguration.NumberOfModulesInstalled.Value <= 3)
            {

                this.mConfiguration.ModuleConfiguration.ModuleCarrierGas.SetValue(
                   3,
                   Resources.NA);
            }
        }

        /// <summary>
        /// Row 1 switches between C2's own gas and C1's gas. Unlike the connector handlers, this
        /// ignores the installed module count, so it writes row 1 even when only one module is
        /// installed.
        /// </summary>
        private void C2ConnectedGas_ValueChanged(object sender, BooleanValueChangedEventArgs e)
        {
            if (this.mConfiguration.C2ConnectedGas.Value)
            {
                this.mConfiguration.ModuleConfiguration.ModuleCarrierGas.SetValue(
                    1,
                    ConfigurationParameters.GetResourceStringForCarrierGas(this.mConfiguration.C2GasConnector.ValueAsEnum));
            }
            else
            {
                this.mConfiguration.ModuleConfiguration.ModuleCarrierGas.SetValue(
                    1,
                    ConfigurationParameters.GetResourceStringForCarrierGas(this.mConfiguration.C1GasConnector.ValueAsEnum));
            }
        }

        /// <summary>
        /// Mirrors the C3 handler one row lower. Row 0 takes C1's gas, and row 1 copies it when
        /// more than one module is installed and C2 is unconnected. Example: with
        /// NumberOfModulesInstalled at 1, a C1 change writes C1's gas to row 0 and NA to row 1.
        /// </summary>
        private void C1GasConnector_ValueChanged(object sender, EnumValueChangedEventArgs e)
        {
            this.mConfiguration.ModuleConfiguration.ModuleCarrierGas.SetValue(
                0,
                ConfigurationParameters.GetResourceStringForCarrierGas(this.mConfiguration.C1GasConnector.ValueAsEnum));

            if (this.mConfiguration.NumberOfModulesInstalled.Value > 1 && !this.mConfiguration.C2ConnectedGas.Value)
            {
                this.mConfiguration.ModuleConfiguration.ModuleCarrierGas.SetValue(
                    1,
                    ConfigurationParameters.GetResourceStringForCarrierGas(this.mConfiguration.C1GasConnector.ValueAsEnum));
            }
            else if (this.mConfiguration.NumberOfModulesInstalled.Value <= 1)
            {

                this.mConfiguration.ModuleConfiguration.ModuleCarrierGas.SetValue(
                   1,
                   Resources.NA);
            }
        }


        private void View_ConfigurationRetrieved(
            object sender,
            ConfigurationEventArgs e)
        {
            // The display unit is captured before deserializing and written back afterwards, so
            // the unit selected before retrieval survives XML that carries a different one.
            PressureUnit pressureUnit = this.mConfiguration.PressureDisplayUnit.ValueAsEnum;

            this.SetControlBasedOnConfiguration(e.ConfigurationXml);

            this.mConfiguration.PressureDisplayUnit.ValueAsEnum = pressureUnit;
        }



        private void SetControlBasedOnConfiguration(string configurationXml)
        {
            DeserializationErrorCollection errors;

            // When Deserialize returns false, the errors are discarded and the enabled state of
            // every carrier control stays as it was.
            if (this.mConfiguration.Deserialize(configurationXml, out errors))
            {
                // Everything is disabled first and then re-enabled by module count, so controls
                // for modules no longer installed end up off. Example: with 3 modules, C1, the C2
                // connected box and C3 are enabled, and the C2 connector is enabled only if C2 is
                // connected; all C4 controls stay disabled. With 0 modules nothing is enabled.
                this.DisableAllCarrierControls();

                if (this.mConfiguration.NumberOfModulesInstalled.Value > 0)
                {
                    this.mView.C1GasConnectorView.SetEnabled(true);
                }

                if (this.mConfiguration.NumberOfModulesInstalled.Value > 1)
                {
                    this.EnableC2CarrierGasControls();
                }

                if (this.mConfiguration.NumberOfModulesInstalled.Value > 2)
                {
                    this.mView.C3GasConnectorView.SetEnabled(true);
                }

                if (this.mConfiguration.NumberOfModulesInstalled.Value > 3)
                {
                    this.EnableC4CarrierGasControls();
                }
            }
        }




        /// <summary>
        /// The connected box is always enabled here, but the connector only when C4 is connected.
        /// This is the same pairing that mC4EnableDisableController is given in Connect.
        /// </summary>
        private void EnableC4CarrierGasControls()
        {
            this.mView.C4ConnectedGasView.SetEnabled(true);

            if (this.mConfiguration.C4ConnectedGas.Value)
            {
                this.mView.C4GasConnectorView.SetEnabled(true);
            }
        }

        /// <summary>
        /// Same rule as for C4: the connector becomes editable only while C2 is marked connected.
        /// </summary>
        private void EnableC2CarrierGasControls()
        {
            this.mView.C2ConnectedGasView.SetEnabled(true);

            if (this.mConfiguration.C2ConnectedGas.Value)
            {
                this.mView.C2GasConnectorView.SetEnabled(true);
            }
        }

        private void DisableAllCarrierControls()
        {
            this.mView.C1GasConnectorView.SetEnabled(false);
            this.mView.C2GasConnectorView.SetEnabled(false);
            this.mView.C3GasConnectorView.SetEnabled(false);
            this.mView.C4GasConnectorView.SetEnabled(false);
            this.mView.C2ConnectedGasView.SetEnabled(false);
            this.mView.C4ConnectedGasView.SetEnabled(false);
        }

        /// <summary>
        /// Both references are null while disconnected. The handlers and Set methods dereference
        /// them, so they may only run between Connect and Disconnect.
        /// </summary>
        private ConfigurationParameters mConfiguration;
        private IConfigurationView mView;
        private StringPresenter mIPAddressPresenter;
        private StringPresenter mPartNumberPresenter;
        private StringPresenter mSerialNumberPresenter;
        private NumericalPresenter<Int32> mNumberOfModulesPresenter;
        private StringPresenter mIntegratedSampleConditionerPresenter;
        private TablePresenter mGeneralModuleInformationTablePresenter;
        private TablePresenter mSpecificModuleConfigurationTablePresenter;
        private BooleanPresenter mC2ConnectedToGasPresenter;
        private BooleanPresenter mC4ConnectedToGasPresenter;
        private EnumPresenter mC1GasConnectorPresenter;
        private EnumPresenter mC2GasConnectorPresenter;
        private EnumPresenter mC3GasConnectorPresenter;
        private EnumPresenter mC4GasConnectorPresenter;
        private EnableDisableController mC2EnableDisableController;
        private EnableDisableController mC4EnableDisableController;
        private EnumPresenter mPressureUnitPresenter;
        private StringPresenter mRemoteIOBoardPresenter;
        private StringPresenter mHostNamePresenter;
    }
}
