using System;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using Nortadex.Drivers.FusionGC.Utilities;
using Persistent.Drivers.Utilities;
using Persistent.Drivers.Views;
using Nortadex.Drivers.FusionGC.Resource;

namespace Nortadex.Drivers.FusionGC.Views.Configuration
{
    /// <summary>
    /// Default configuration view
    /// </summary>
    public partial class ConfigurationView : UserControl, IConfigurationView
    {
        #region Members
        /// <summary>
        /// Help launcher
        /// </summary>
        private readonly IHelpLauncher mHelpLauncher;
        #endregion

        #region IConfigurationView
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationView"/> class.
        /// </summary>
        public ConfigurationView() : this(new HelpLauncher())
        {            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationView"/> class.
        /// </summary>
        /// <param name="helpLauncher">Help launcher</param>
        public ConfigurationView(IHelpLauncher helpLauncher)
        {
            // The UI culture is aligned with the formatting culture before InitializeComponent,
            // because ApplyResources then loads the localized texts and layout for that culture.
            // Moving this after InitializeComponent would leave the designer texts in the previous
            // UI culture.
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;

            InitializeComponent();
            // This must follow InitializeComponent because the tab control does not exist before
            // it.
            MagicBullet.FixControlMessageHandling(mHardwareZonesTabControl);

            // Read-only is set again after InitializeComponent for the instrument fields and the
            // general table. The specific module table is made read-only here even though the
            // designer leaves it editable.
            mIntegratedSampleConditionerInstalledView.ReadOnlyState = true;
            mNumberOfModulesView.ReadOnlyState = true;  
            mPartNumberView.ReadOnlyState = true;
            mSerialNumberView.ReadOnlyState = true;

            mGeneralModuleInformationView.ReadOnlyState = true;            
            mSpecificModuleConfigurationView.ReadOnlyState = true;
            
            mHelpLauncher = helpLauncher;

            // These titles come from the driver's Resources class and replace whatever
            // ApplyResources assigned to the two group boxes.
            mCommunicatIonGroupbox.Text = Resources.Communication;
            mInstrumentInformation.Text = Resources.InstrumentInformation;
        }

        /// <summary>
        /// Remote Io Board view
        /// </summary>
        public ITextView RemoteIOBoardView 
        { 
            get {return mRemoteIOBoardView;} 
        }

        /// <summary>
        /// N2 pressure unit
        /// </summary>
        public IEnumView PressureUnitView
        { 
            get { return mPressureUnitView; } 
        }

        /// <summary>
        /// IP Address view
        /// </summary>
        public ITextView IPAddressView
        { 
            get {return mIPAddressView;} 
        }

        /// <summary>
        /// Part Number view
        /// </summary>
        public ITextView PartNumberView 
        {
            get { return mPartNumberView; } 
        }

        /// <summary>
        /// Serial Number view
        /// </summary>
        public ITextView SerialNumberView 
        { 
            get { return mSerialNumberView; } 
        }

        /// <summary>
        /// Number of Modules
        /// </summary>
        public ITextView NumberOfModulesView 
        { 
            get { return mNumberOfModulesView; } 
        }

        /// <summary>
        /// Integrated Sample Conditioner installed
        /// </summary>
        public ITextView IntegratedSampleInstalledView
        {
            get { return mIntegratedSampleConditionerInstalledView; }
        }

        /// <summary>
        /// General module information
        /// </summary>
        public ITableView GeneralModuleInformationView
        { 
            get { return mGeneralModuleInformationView; } 
        }

        /// <summary>
        /// Specific module configuration
        /// </summary>
        public ITableView SpecificModuleConfigurationView
        {
            get { return mSpecificModuleConfigurationView; }
        }

        /// <summary>
        /// Gets the gas connected to C1
        /// </summary>
        public IEnumView C1GasConnectorView
        {
            get { return mC1GasConnectorView; }
        }

        /// <summary>
        /// Gets the gas connected to C2
        /// </summary>
        public IEnumView C2GasConnectorView
        {
            get { return mC2GasConnectorView; }
        }

        /// <summary>
        /// Gets the gas connected to C3
        /// </summary>
        public IEnumView C3GasConnectorView
        {
            get { return mC3GasConnectorView; }
        }

        /// <summary>
        /// Gets the gas connected to C4
        /// </summary>
        public IEnumView C4GasConnectorView
        {
            get { return mC4GasConnectorView; }
        }

        /// <summary>
        /// Gets the state indicating if C2 is connected to a gas
        /// </summary>
        public IBooleanView C2ConnectedGasView
        {
            get { return mC2ConnectedToGasView; }
        }

        /// <summary>
        /// Gets the state indicating if C4 is connected to a gas
        /// </summary>
        public IBooleanView C4ConnectedGasView
        {
            get { return mC4ConnectedToGasView; }
        }

        /// <summary>
        /// Shows contextual help
        /// </summary>
        public void ShowHelp()
        {
            // Any tab other than communication, including tabs added later, gets the instrument
            // configuration help topic.
            if (mHardwareZonesTabControl.SelectedTab == mCommunicationTabPage)
            {
                // Show help for communication pane
                mHelpLauncher.ShowHelp(this, HelpLauncher.ConfigurationPageTopicId);
            }
            else
            {
                // Show help for instrument configuration pane
                mHelpLauncher.ShowHelp(this, HelpLauncher.ModuleConfigurationPageTopicId);
            }
        }

        /// <summary>
        /// Checks whether the IP address is valid or not
        /// </summary>
        /// <returns></returns>
        public bool IsValid()
        {
            // Store value in object
            SelectNextControl(this, true, false, true, true);

            // Validate
            string msg;
            // The validation message is discarded. Only the view matching the selected option is
            // checked.
            return mUseIPAddressOption.Checked ? mIPAddressView.IsValid(out msg) : mHostnameView.IsValid(out msg);
        }

        /// <summary>
        /// Sets selection state on all controls in the view to readonly or not
        /// </summary>
        /// <param name="editionAllowed"></param>
        public void SetEditionAllowed(bool editionAllowed)
        {
            // Only the activate-communication button is toggled here. The other controls keep the
            // read-only states set in the constructor and designer.
            mActivateCommunicationButton.Enabled = editionAllowed;
        }
        #endregion

        #region IConfigurationView Members

        /// <summary>
        /// Returns the hostname txt box
        /// </summary>
        public ITextView HostNameView { get { return mHostnameView; } }

        /// <summary>
        /// Driver request response
        /// </summary>
        /// <param name="xmlResponse">Xml driver request response</param>
        public void DriverRequestResponse(string xmlResponse)
        {
            // Transform into driver message
            DriverRequest response = DriverRequestSerializationHelper.Deserialize(xmlResponse);

            // Only the activate-communication identifier is handled. Responses with any other
            // identifier are ignored without a message.
            switch (response.Identifier)
            {
                case "DriverRequestActivateCommunication": ActivateCommunicationDone(response);
                    break;
            }
        }

        /// <summary>
        /// Sets the origin for the IP address used
        /// 'true' if it's the IP address set by the user
        /// 'false if it is the IP address found using the hostname.
        /// </summary>
        /// <param name="isIPAddressSelected"></param>
        public void SetUseIPAddressHostNameSelection(bool isIPAddressSelected)
        {
            // Both buttons are set explicitly instead of relying on radio-button grouping, so the
            // two stay opposite even if they are placed in different containers. Each assignment
            // can raise UseIPAddressSelectionChanged.
            mUseIPAddressOption.Checked = isIPAddressSelected;
            mUseHostNameAddress.Checked = !isIPAddressSelected;            
        }
        #endregion


        #region IConfigurationView_Events

        /// <summary>
        /// Driver request
        /// </summary>
        public event EventHandler<DriverRequestEventArgs> DriverRequest;

        /// <summary>
        /// Configuration retrieved event
        /// </summary>
        public event EventHandler<ConfigurationEventArgs> ConfigurationRetrieved;

        /// <summary>
        /// Occurs when the use IP address change
        /// </summary>
        public event EventHandler<UseIPAddressEventArgs> UseIPAddressSelectionChanged;
        #endregion

        #region Controls events

        /// <summary>
        /// Displays help window
        /// </summary>
        private void ConfigurationView_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Show context sensitive help
            ShowHelp();
        }


        /// <summary>
        /// Communication activation done
        /// </summary>
        private void ActivateCommunicationDone(DriverRequest response)
        {
            // Disable progress bar
            mStatusBarView.DisableProgressBar();

            // Retrieve response parameters
            bool isSuccess = Boolean.Parse(response.Arguments["DriverRequestSuccessParameters"]);
            // The error string is read even on success, so the response must always carry this
            // key. A missing key throws KeyNotFoundException before the status bar is updated.
            string errorMessage = response.Arguments["DriverRequestErrorStringParameters"];

            if (isSuccess)
            {
                // The address shown is the one echoed back in the response, not the text currently
                // in the boxes, which the user may have edited while waiting.
                mStatusBarView.WriteMessage(DriverMessageLevel.Info,
                                            string.Format(CultureInfo.CurrentCulture,Resources.CommunicationEstablished,Convert.ToBoolean(response.Arguments["UseIPAddress"],CultureInfo.CurrentCulture) ? response.Arguments["IPAddress"] : response.Arguments["HostName"]));
                // Notify result! driver will have to adapt configuration...
                if (ConfigurationRetrieved != null)
                    ConfigurationRetrieved(this, new ConfigurationEventArgs(response.Arguments["DriverRequestXmlParameters"]));
            }
            else
            {
                // Will display an error message in status bar
                mStatusBarView.WriteMessage(DriverMessageLevel.Error, errorMessage);
            }

            // This re-enables the button.
            SetEditionAllowed(true);
        }


        /// <summary>
        /// Activate communication button click
        /// </summary>
        private void mActivateCommunicationButton_Click(object sender, EventArgs e)
        {
            // Verify IP Address
            if (IsValid() && DriverRequest != null)
            {
                // The button is disabled for the whole round trip. ActivateCommunicationDone is
                // the only place in this view that re-enables it, so a response that never arrives
                // leaves it disabled.
                SetEditionAllowed(false);

                // Inform user that it is busy
                mStatusBarView.WriteMessage(DriverMessageLevel.Info, Resources.WaitingForConfiguration);

                // Will enable progress bar
                mStatusBarView.EnableProgressBar();

                // Empty configuration and build the driver request
                DriverRequest driverRequest = new DriverRequest("DriverRequestActivateCommunication");
                // Used to inform driver of which adress is used to request for configuration.
                driverRequest.Arguments.Add("UseIPAddress", mUseIPAddressOption.Checked.ToString());
                // Both the IP address and the host name are always sent. The UseIPAddress flag
                // tells the driver which one to use, and the response echoes all three for the
                // status message.
                driverRequest.Arguments.Add("IPAddress", mIPAddressView.Value);
                driverRequest.Arguments.Add("HostName", mHostnameView.Value);

                // Request configuration from driver
                DriverRequest(this, new DriverRequestEventArgs(DriverRequestSerializationHelper.Serialize(driverRequest)));
            }
        }

        /// <summary>
        /// Updates controls status depending on the selected option
        /// </summary>
        private void mUseIPAddressOption_CheckedChanged(object sender, EventArgs e)
        {
            ControlIPAddressAndHostNameMode(mUseIPAddressOption.Checked);
        }

        /// <summary>
        /// Updates controls status depending on the selected option
        /// </summary>        
        private void mUseHostNameAddress_CheckedChanged(object sender, EventArgs e)
        {
            // Passes the inverse of the host-name option, so both radio handlers report the same
            // meaning: true means the IP address is used. Each click raises CheckedChanged on both
            // buttons, so the selection event fires twice with the same value.
            ControlIPAddressAndHostNameMode(!mUseHostNameAddress.Checked);            
        }

        /// <summary>
        /// Controls the IPAddress and HostName view status according to their selection event
        /// </summary>
        private void ControlIPAddressAndHostNameMode(bool checkedValue)
        {   
                // The two inputs are kept mutually exclusive. Exactly one is enabled, matching the
                // selected option.
                mIPAddressView.SetEnabled(checkedValue);
                mHostnameView.SetEnabled(!checkedValue);

            // The event carries the same true-means-IP value that drives the enabled states above.
            if (UseIPAddressSelectionChanged != null)
                UseIPAddressSelectionChanged(this, new UseIPAddressEventArgs {UseIPAddress = checkedValue});
        }
        #endregion
    }
}
