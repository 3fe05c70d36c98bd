/*
 * Connects the driver to the instrument, either as a first connection or as a retry loop after the
 * link was lost, and moves the state machine on to online, offline or unlicensed. EnterState marks
 * the instrument and every installed module offline, builds a fresh hardware layer, and then picks
 * a path from the constructor that was used. InitializeCommunication tries once and, when
 * authentication is required, checks the licence and compares the instrument's configuration with
 * the stored one. Reconnect schedules an attempt every five seconds on the service dispatcher
 * until one succeeds. All shared settings are read and written inside the Parameters lock.
 */
using Nortadex.Drivers.FusionGC.BusinessObjects;
using Nortadex.Drivers.FusionGC.Helper;
using Nortadex.Drivers.FusionGC.Logs;
using Nortadex.Drivers.FusionGC.Resource;
using Nortadex.Drivers.FusionGC.Utilities;
using Persistent.Drivers.Libraries.RCnet.Notification;
using Persistent.Drivers.Parameters;
using Persistent.Drivers.Utilities.Control;
using System;
using System.Globalization;
using System.Threading;

namespace Nortadex.Drivers.FusionGC.Control.Communication
{
    /// <summary>
    /// Connecting state of the communication state machine; each instance serves one connection
    /// attempt or one chain of reconnection retries.
    /// </summary>
    internal class ConnectingState : BaseCommunicationState
    {
        /// <summary>
        /// Address passed to ActivateCommunication; it stays empty after the lost-communication
        /// constructor until Reconnect reads it from configuration.
        /// </summary>
        private string mIPAddress = string.Empty;
        private bool mAuthenticationRequired;
        /// <summary>
        /// Chooses the path in EnterState: false runs InitializeCommunication once, true runs the
        /// Reconnect retry loop.
        /// </summary>
        private bool mIsCommunicationLost;
        /// <summary>
        /// Handle of the most recently scheduled reconnection attempt; each retry overwrites it
        /// with the next one.
        /// </summary>
        private IInvokeAtResult mReconnectionInvokeResult;

        /// <summary>
        /// Constructor for connectingState
        /// </summary>
        /// <param name="owner">Owner of connecting state</param>
        /// <param name="IPAddress">Instruments IPAddress to establish communication </param>
        /// <param name="authenticationRequired">Whether authentication is required</param>
        public ConnectingState(ICommunicationStateMachine owner, string IPAddress, bool authenticationRequired)
            : base(owner)
        {
            LogTraces.Driver.Trace("ConnectingState.ConnectingState()");

            mIPAddress = IPAddress;
            mAuthenticationRequired = authenticationRequired;
            // This constructor serves a user-requested connection, so EnterState takes the
            // single-attempt path.
            mIsCommunicationLost = false;

            // Sets the UI culture to match the formatting culture, so resource text and
            // string.Format on this thread use the same culture.
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
        }

        /// <summary>
        /// Constructor for connectingState
        /// </summary>
        /// <param name="owner">Owner of connecting state</param>
        public ConnectingState(ICommunicationStateMachine owner)
            :
            base(owner)
        {
            LogTraces.Driver.Trace("ConnectingState.ConnectingState()");

            // After lost communication, no authentication or configuration check is run; Reconnect
            // goes straight to the online state on success.
            mAuthenticationRequired = false;
            mIsCommunicationLost = true;

            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
        }

        /// <summary>
        /// Gets the type of the communication state
        /// </summary>
        public override CommunicationState CurrentCommunicationStateType
        {
            get { return CommunicationState.Connecting; }
        }

        /// <summary>
        /// Initiates the communication. 
        /// </summary>
        public override void EnterState()
        {
            // The kernel is told the state is Connecting before any attempt, so a failure shows a
            // Connecting step followed by Offline.
            Owner.ServiceProvider.KernelEventDispatcher.KernelCommunicationStateChanged(CommunicationStateType.Connecting);
            ConfigurationParameters configurationParameters = new ConfigurationParameters();
            StatusParameters statusParameters = new StatusParameters(configurationParameters);

            using (var instrumentSettings = Owner.ServiceProvider.Parameters.Lock)
            {
                // The instrument stays shown as offline during the attempt; only a later state can
                // mark it online.
                instrumentSettings.Parameters.Status.CommunicationState.ValueAsEnum = InstrumentCommunicationState.Offline;
                instrumentSettings.Parameters.Status.StatusHeaderParameter.Value = (int)StatusIconOrdinal.Offline;

                for (int i = 0; i < instrumentSettings.Parameters.Configuration.NumberOfModulesInstalled.Value; i++)
                {
                    // These two calls sit inside the module loop, so they run once per installed
                    // module; with zero modules the run state is left unchanged.
                    instrumentSettings.Parameters.Status.RunState.ValueAsEnum = InstrumentRunState.NotReady;
                    instrumentSettings.Parameters.Status.RunStateChanged();
                    instrumentSettings.Parameters.Status.ModulesStatus[i].IsModuleOnline.Value = false;
                    instrumentSettings.Parameters.Status.ModulesStatus[i].DetermineModuleStatus(i);
                }
            }

            // A new hardware layer is created on both paths; InitializeCommunication uses it
            // directly, while each scheduled Reconnect attempt disposes it and creates another.
            Owner.HardwareLayer = Owner.HardwareLayerFactory.CreateNewHardwareLayer();

            if (!mIsCommunicationLost)
            {
                InitializeCommunication();
            }
            else
            {
                Reconnect();
            }

            // InitializeCommunication may already have called ChangeState before this line runs,
            // because its attempt is synchronous.
            base.EnterState();
        }

        /// <summary>
        /// Reconnect the instrument on communication break
        /// </summary>
        private void Reconnect()
        {
            string receivedSerialNumber = null;
            string remoteSecurityObject = null;
            string connectionMessageHostnameOrIPAddress = mIPAddress;

            using (var instrumentSettings = Owner.ServiceProvider.Parameters.Lock)
            {
                // The address is read from configuration on every call, so each retry uses the
                // address configured at that moment.
                mIPAddress = instrumentSettings.Parameters.Configuration.IPAddress.ValueToString();

                connectionMessageHostnameOrIPAddress = mIPAddress;
                // The hostname or the IP address is used only for the log message; the connection
                // itself always uses mIPAddress.
                connectionMessageHostnameOrIPAddress = instrumentSettings.Parameters.Configuration.UseIPAddress.Value ? mIPAddress : instrumentSettings.Parameters.Configuration.HostName.Value;
            }

            // Schedules the attempt five seconds from now; the delegate captures the field, so it
            // reads mIPAddress when it runs.
            mReconnectionInvokeResult = Owner.ServiceProvider.Dispatcher.InvokeAt(DateTime.Now.AddSeconds(5), delegate(object[] args)
            {
                // The previous layer is disposed before it is replaced, so a failed attempt does
                // not leave its hardware layer open.
                if (Owner.HardwareLayer != null)
                {
                    Owner.HardwareLayer.Dispose();
                }

                Owner.HardwareLayer = Owner.HardwareLayerFactory.CreateNewHardwareLayer();

                // A success on this path logs and goes online without a licence or configuration
                // check.
                if (Owner.HardwareLayer.ActivateCommunication(mIPAddress, out receivedSerialNumber, out remoteSecurityObject))
                {
                    Owner.ServiceProvider.KernelEventDispatcher.KernelLogError(LogType.LogInformationMessage, string.Format(CultureInfo.CurrentCulture, Resources.CommunicationEstablished, connectionMessageHostnameOrIPAddress), ResourcesHelper.GetEnglishResource(Resources.ResourceManager, () => Resources.CommunicationEstablished, connectionMessageHostnameOrIPAddress));
                    ChangeState(new OnlineState(Owner));
                }
                else
                {
                    // On failure another attempt is scheduled five seconds later, so retries
                    // continue until one succeeds or the pending invoke is cancelled elsewhere.
                    Reconnect();
                }

                return null;
            });
        }

        /// <summary>
        /// Responsible for Initializing communication while connection establishing
        /// </summary>
        private void InitializeCommunication()
        {
            string receivedSerialNumber = null;
            string remoteSecurityObject = null;
            // Defaults to the address and is replaced below by the configured hostname when
            // UseIPAddress is false.
            string connectionMessageHostnameOrIPAddress = mIPAddress;

            using (var instrumentSettings = Owner.ServiceProvider.Parameters.Lock)
            {
                connectionMessageHostnameOrIPAddress = instrumentSettings.Parameters.Configuration.UseIPAddress.Value ? mIPAddress : instrumentSettings.Parameters.Configuration.HostName.Value;
            }

            // Uses the address given to the constructor, not the one stored in configuration.
            if (Owner.HardwareLayer.ActivateCommunication(mIPAddress, out receivedSerialNumber, out remoteSecurityObject))
            {
                if (mAuthenticationRequired)
                {
                    AuthenticateInstrumentAndProcessIfAuthentic(receivedSerialNumber, remoteSecurityObject, connectionMessageHostnameOrIPAddress);
                }
                else
                {
                    Owner.ServiceProvider.KernelEventDispatcher.KernelLogError(LogType.LogInformationMessage, string.Format(CultureInfo.CurrentCulture, Resources.CommunicationEstablished, connectionMessageHostnameOrIPAddress), ResourcesHelper.GetEnglishResource(Resources.ResourceManager, () => Resources.CommunicationEstablished, connectionMessageHostnameOrIPAddress));
                    ChangeState(new OnlineState(Owner));
                }
            }
            else
            {
                // A failure here is not retried; the machine goes offline and waits for another
                // ActivateCommunication call.
                LogTraces.Driver.Trace("ConnectingState.EnterState() - Activate communication failed");

                ChangeState(new OfflineState(Owner));
            }
        }

        /// <summary>
        /// Authenticate the instrument and process it if authentic
        /// </summary>
        /// <param name="serialNumber">Serial number of the instrument</param>
        /// <param name="remoteSecurityObject">Remote security object (private key)</param>
        /// <param name="connectionMessageHostnameOrIPAddress">To display in connection messages</param>
        private void AuthenticateInstrumentAndProcessIfAuthentic(string serialNumber, string remoteSecurityObject, string connectionMessageHostnameOrIPAddress)
        {
            // An unlicensed instrument goes to UnlicensedState even though the connection itself
            // succeeded.
            if (IsInstrumentLicensed(serialNumber, remoteSecurityObject))
            {
                // Communication established is logged before the configuration check, so it also
                // appears when a mismatch follows.
                Owner.ServiceProvider.KernelEventDispatcher.KernelLogError(LogType.LogInformationMessage, string.Format(CultureInfo.CurrentCulture, Resources.CommunicationEstablished, connectionMessageHostnameOrIPAddress), ResourcesHelper.GetEnglishResource(Resources.ResourceManager, () => Resources.CommunicationEstablished, connectionMessageHostnameOrIPAddress));
                // Starts as a copy of the stored configuration, so any field that
                // GetConfigurationFromInstrument leaves untouched compares as equal.
                ConfigurationParameters configurationParametersFromInstrument = new ConfigurationParameters();

                using (var instrumentSettings = Owner.ServiceProvider.Parameters.Lock)
                {
                    configurationParametersFromInstrument.CopyValuesFrom(instrumentSettings.Parameters.Configuration);
                }

                Owner.HardwareLayer.GetConfigurationFromInstrument(configurationParametersFromInstrument);

                if (ConfigurationMatch(configurationParametersFromInstrument))
                {
                    ChangeState(new OnlineState(Owner));
                }
                else
                {
                    // Logged with LogAndAbortSequenceAfterRunCompletes, and the connection is then
                    // dropped to offline.
                    Owner.ServiceProvider.KernelEventDispatcher.KernelLogError(LogType.LogAndAbortSequenceAfterRunCompletes, string.Format(CultureInfo.CurrentCulture, Resources.ConfigurationMismatch), ResourcesHelper.GetEnglishResource(Resources.ResourceManager, () => Resources.ConfigurationMismatch));
                    ChangeState(new OfflineState(Owner));
                }
            }
            else
            {
                ChangeState(new UnlicensedState(Owner));
            }
        }

        /// <summary>
        /// Check whether the instrument configured is authentic
        /// </summary>
        /// <param name="serialNumber">Serial number of the instrument</param>
        /// <param name="remoteSecurityObject">Remote security object (private key)</param>
        private bool IsInstrumentLicensed(string serialNumber, string remoteSecurityObject)
        {
            return LicenseUtility.IsInstrumentLicensed(serialNumber, remoteSecurityObject);
        }

        /// <summary>
        /// Checks weather the configurationParameters inserted by the user and received from instrument are same
        /// </summary>
        /// <param name="configurationParametersFromInstrument">ConfigurationParameters object by the instrument</param>
        /// <returns>true if configuration matched</returns>
        private bool ConfigurationMatch(ConfigurationParameters configurationParametersFromInstrument)
        {
            ConfigurationParameters configurationParametersInserted;

            using (var instrumentSettings = Owner.ServiceProvider.Parameters.Lock)
            {
                // Holds a reference to the live stored configuration rather than a copy; only the
                // instrument-side object is changed below.
                configurationParametersInserted = instrumentSettings.Parameters.Configuration;
            }

            // Overwrites the user-set fields on the instrument copy so that they take no part in
            // the comparison.
            CopyUserSetConfigurationParameters(configurationParametersInserted, configurationParametersFromInstrument);

            string configurationProfileReceived = configurationParametersFromInstrument.Serialize();
            string configurationProfileInserted = configurationParametersInserted.Serialize();

            // An ordinal comparison of the two serialized profiles; for example, if the two
            // profiles differ only in HostName, the copy above makes them equal and the result is
            // true.
            if (configurationProfileInserted.Equals(configurationProfileReceived))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Copy user set ConfigurationParameters to ConfigurationParameters received from instrument
        /// </summary>
        /// <param name="configurationParameters">ConfigurationParameters object from user's profile</param>
        /// <param name="configurationParametersFromInstrument">ConfigurationParameters object from instrument</param>
        private void CopyUserSetConfigurationParameters(ConfigurationParameters configurationParameters, ConfigurationParameters configurationParametersFromInstrument)
        {
            // Connection identity fields are set on the driver side, not reported by the
            // instrument.
            configurationParametersFromInstrument.IPAddress.Value = configurationParameters.IPAddress.Value;
            configurationParametersFromInstrument.SerialNumber.Value = configurationParameters.SerialNumber.Value;
            configurationParametersFromInstrument.HostName.Value = configurationParameters.HostName.Value;
            configurationParametersFromInstrument.UseIPAddress.Value = configurationParameters.UseIPAddress.Value;

            // Gas connections and the pressure display unit are user choices, so they are copied
            // rather than compared.
            configurationParametersFromInstrument.C2ConnectedGas.Value = configurationParameters.C2ConnectedGas.Value;
            configurationParametersFromInstrument.C4ConnectedGas.Value = configurationParameters.C4ConnectedGas.Value;
            configurationParametersFromInstrument.C1GasConnector.ValueAsEnum = configurationParameters.C1GasConnector.ValueAsEnum;
            configurationParametersFromInstrument.C2GasConnector.ValueAsEnum = configurationParameters.C2GasConnector.ValueAsEnum;
            configurationParametersFromInstrument.C3GasConnector.ValueAsEnum = configurationParameters.C3GasConnector.ValueAsEnum;
            configurationParametersFromInstrument.C4GasConnector.ValueAsEnum = configurationParameters.C4GasConnector.ValueAsEnum;

            configurationParametersFromInstrument.PressureDisplayUnit.ValueAsEnum = configurationParameters.PressureDisplayUnit.ValueAsEnum;

            // Always copies carrier gas for four indexes, whatever NumberOfModulesInstalled holds.
            for (int i = 0; i < 4; i++)
            {
                configurationParametersFromInstrument.ModuleConfiguration.ModuleCarrierGas.SetValue(i, configurationParameters.ModuleConfiguration.ModuleCarrierGas.GetValue(i));
            }
        }
    }
}
