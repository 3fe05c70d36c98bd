namespace Nortadex.Drivers.FusionGC.Views.Configuration
{
    partial class ConfigurationView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigurationView));
            Persistent.Drivers.Views.ColumnLayout columnLayout1 = new Persistent.Drivers.Views.ColumnLayout();
            Persistent.Drivers.Views.ColumnLayout columnLayout2 = new Persistent.Drivers.Views.ColumnLayout();
            Persistent.Drivers.Views.ColumnLayout columnLayout3 = new Persistent.Drivers.Views.ColumnLayout();
            Persistent.Drivers.Views.ColumnLayout columnLayout4 = new Persistent.Drivers.Views.ColumnLayout();
            Persistent.Drivers.Views.ColumnLayout columnLayout5 = new Persistent.Drivers.Views.ColumnLayout();
            Persistent.Drivers.Views.ColumnLayout columnLayout6 = new Persistent.Drivers.Views.ColumnLayout();
            Persistent.Drivers.Views.ColumnLayout columnLayout7 = new Persistent.Drivers.Views.ColumnLayout();
            Persistent.Drivers.Views.ColumnLayout columnLayout8 = new Persistent.Drivers.Views.ColumnLayout();
            Persistent.Drivers.Views.ColumnLayout columnLayout9 = new Persistent.Drivers.Views.ColumnLayout();
            Persistent.Drivers.Views.ColumnLayout columnLayout10 = new Persistent.Drivers.Views.ColumnLayout();
            Persistent.Drivers.Views.ColumnLayout columnLayout11 = new Persistent.Drivers.Views.ColumnLayout();
            Persistent.Drivers.Views.ColumnLayout columnLayout12 = new Persistent.Drivers.Views.ColumnLayout();
            Persistent.Drivers.Views.ColumnLayout columnLayout13 = new Persistent.Drivers.Views.ColumnLayout();
            Persistent.Drivers.Views.ColumnLayout columnLayout14 = new Persistent.Drivers.Views.ColumnLayout();
            Persistent.Drivers.Views.ColumnLayout columnLayout15 = new Persistent.Drivers.Views.ColumnLayout();
            Persistent.Drivers.Views.ColumnLayout columnLayout16 = new Persistent.Drivers.Views.ColumnLayout();
            this.mHardwareZonesTabControl = new System.Windows.Forms.TabControl();
            this.mCommunicationTabPage = new System.Windows.Forms.TabPage();
            this.mGeneralModuleInformationGroup = new System.Windows.Forms.GroupBox();
            this.mGeneralModuleInformationView = new Persistent.Drivers.Views.TableView();
            this.mInstrumentInformation = new System.Windows.Forms.GroupBox();
            this.mRemoteIOBoardView = new Persistent.Drivers.Views.TextBoxView();
            this.mNumberOfModulesView = new Persistent.Drivers.Views.TextBoxView();
            this.mIntegratedSampleConditionerInstalledView = new Persistent.Drivers.Views.TextBoxView();
            this.mSerialNumberView = new Persistent.Drivers.Views.TextBoxView();
            this.mPartNumberView = new Persistent.Drivers.Views.TextBoxView();
            this.mCommunicatIonGroupbox = new System.Windows.Forms.GroupBox();
            this.mUseHostNameAddress = new System.Windows.Forms.RadioButton();
            this.mUseIPAddressOption = new System.Windows.Forms.RadioButton();
            this.mHostnameView = new Persistent.Drivers.Views.TextBoxView();
            this.mIPAddressView = new Persistent.Drivers.Views.TextBoxView();
            this.mActivateCommunicationButton = new Persistent.Drivers.TestableControls.TestableButton();
            this.mModulesConfigurationTabPage = new System.Windows.Forms.TabPage();
            this.mPressureUnitView = new Persistent.Drivers.Views.ComboBoxView();
            this.mModulesConfigurationGroup = new System.Windows.Forms.GroupBox();
            this.mSpecificModuleConfigurationView = new Persistent.Drivers.Views.TableView();
            this.mCarrierGasGroup = new System.Windows.Forms.GroupBox();
            this.mC4ConnectedToGasView = new Persistent.Drivers.Views.CheckBoxView();
            this.mC2ConnectedToGasView = new Persistent.Drivers.Views.CheckBoxView();
            this.mC4GasConnectorView = new Persistent.Drivers.Views.ComboBoxView();
            this.mC3GasConnectorView = new Persistent.Drivers.Views.ComboBoxView();
            this.mC2GasConnectorView = new Persistent.Drivers.Views.ComboBoxView();
            this.mC1GasConnectorView = new Persistent.Drivers.Views.ComboBoxView();
            this.mHardwareZonesImageList = new System.Windows.Forms.ImageList(this.components);
            this.mStatusBarView = new Persistent.Drivers.Views.StatusBarView();
            this.mHardwareZonesTabControl.SuspendLayout();
            this.mCommunicationTabPage.SuspendLayout();
            this.mGeneralModuleInformationGroup.SuspendLayout();
            this.mInstrumentInformation.SuspendLayout();
            this.mCommunicatIonGroupbox.SuspendLayout();
            this.mModulesConfigurationTabPage.SuspendLayout();
            this.mModulesConfigurationGroup.SuspendLayout();
            this.mCarrierGasGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // mHardwareZonesTabControl
            // 
            resources.ApplyResources(this.mHardwareZonesTabControl, "mHardwareZonesTabControl");
            this.mHardwareZonesTabControl.Controls.Add(this.mCommunicationTabPage);
            this.mHardwareZonesTabControl.Controls.Add(this.mModulesConfigurationTabPage);
            this.mHardwareZonesTabControl.ImageList = this.mHardwareZonesImageList;
            this.mHardwareZonesTabControl.Name = "mHardwareZonesTabControl";
            this.mHardwareZonesTabControl.SelectedIndex = 0;
            // 
            // mCommunicationTabPage
            // 
            this.mCommunicationTabPage.Controls.Add(this.mGeneralModuleInformationGroup);
            this.mCommunicationTabPage.Controls.Add(this.mInstrumentInformation);
            this.mCommunicationTabPage.Controls.Add(this.mCommunicatIonGroupbox);
            resources.ApplyResources(this.mCommunicationTabPage, "mCommunicationTabPage");
            this.mCommunicationTabPage.Name = "mCommunicationTabPage";
            this.mCommunicationTabPage.UseVisualStyleBackColor = true;
            // 
            // mGeneralModuleInformationGroup
            // 
            this.mGeneralModuleInformationGroup.Controls.Add(this.mGeneralModuleInformationView);
            resources.ApplyResources(this.mGeneralModuleInformationGroup, "mGeneralModuleInformationGroup");
            this.mGeneralModuleInformationGroup.Name = "mGeneralModuleInformationGroup";
            this.mGeneralModuleInformationGroup.TabStop = false;
            // 
            // mGeneralModuleInformationView
            // 
            this.mGeneralModuleInformationView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.mGeneralModuleInformationView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.mGeneralModuleInformationView.BackColor = global::System.Drawing.SystemColors.Window;
            this.mGeneralModuleInformationView.BackgroundColor = global::System.Drawing.SystemColors.Window;
            columnLayout1.AutoSizeColumnMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            columnLayout1.FillWeight = 100F;
            columnLayout1.MinimumWidth = 5;
            columnLayout1.Width = 100;
            columnLayout2.AutoSizeColumnMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            columnLayout2.FillWeight = 100F;
            columnLayout2.MinimumWidth = 5;
            columnLayout2.Width = 100;
            columnLayout3.AutoSizeColumnMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            columnLayout3.FillWeight = 100F;
            columnLayout3.MinimumWidth = 5;
            columnLayout3.Width = 100;
            columnLayout4.AutoSizeColumnMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            columnLayout4.FillWeight = 100F;
            columnLayout4.MinimumWidth = 5;
            columnLayout4.Width = 100;
            columnLayout5.AutoSizeColumnMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            columnLayout5.FillWeight = 100F;
            columnLayout5.MinimumWidth = 5;
            columnLayout5.Width = 100;
            columnLayout6.AutoSizeColumnMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            columnLayout6.FillWeight = 100F;
            columnLayout6.MinimumWidth = 5;
            columnLayout6.Width = 100;
            this.mGeneralModuleInformationView.ColumnsLayout.Add(columnLayout1);
            this.mGeneralModuleInformationView.ColumnsLayout.Add(columnLayout2);
            this.mGeneralModuleInformationView.ColumnsLayout.Add(columnLayout3);
            this.mGeneralModuleInformationView.ColumnsLayout.Add(columnLayout4);
            this.mGeneralModuleInformationView.ColumnsLayout.Add(columnLayout5);
            this.mGeneralModuleInformationView.ColumnsLayout.Add(columnLayout6);
            this.mGeneralModuleInformationView.DisplayName = null;
            this.mGeneralModuleInformationView.ForTestMaximumRows = 0;
            this.mGeneralModuleInformationView.IndexColumnVisibility = true;
            resources.ApplyResources(this.mGeneralModuleInformationView, "mGeneralModuleInformationView");
            this.mGeneralModuleInformationView.MultipleSelection = true;
            this.mGeneralModuleInformationView.Name = "mGeneralModuleInformationView";
            this.mGeneralModuleInformationView.ReadOnlyState = true;
            this.mGeneralModuleInformationView.RemoveSelectionOnGridLeave = true;
            this.mGeneralModuleInformationView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.RowHeaderSelect;
            this.mGeneralModuleInformationView.ShowRowHeaderColumn = false;
            this.mGeneralModuleInformationView.TableBorderStyle = System.Windows.Forms.BorderStyle.None;
            // 
            // mInstrumentInformation
            // 
            this.mInstrumentInformation.Controls.Add(this.mRemoteIOBoardView);
            this.mInstrumentInformation.Controls.Add(this.mNumberOfModulesView);
            this.mInstrumentInformation.Controls.Add(this.mIntegratedSampleConditionerInstalledView);
            this.mInstrumentInformation.Controls.Add(this.mSerialNumberView);
            this.mInstrumentInformation.Controls.Add(this.mPartNumberView);
            resources.ApplyResources(this.mInstrumentInformation, "mInstrumentInformation");
            this.mInstrumentInformation.Name = "mInstrumentInformation";
            this.mInstrumentInformation.TabStop = false;
            // 
            // mRemoteIOBoardView
            // 
            resources.ApplyResources(this.mRemoteIOBoardView, "mRemoteIOBoardView");
            this.mRemoteIOBoardView.DisplayName = "Remote I/O board";
            this.mRemoteIOBoardView.Name = "mRemoteIOBoardView";
            this.mRemoteIOBoardView.ReadOnlyState = true;
            this.mRemoteIOBoardView.Value = "";
            this.mRemoteIOBoardView.ValuePanelWidth = 121;
            // 
            // mNumberOfModulesView
            // 
            resources.ApplyResources(this.mNumberOfModulesView, "mNumberOfModulesView");
            this.mNumberOfModulesView.DisplayName = "Number of modules";
            this.mNumberOfModulesView.Name = "mNumberOfModulesView";
            this.mNumberOfModulesView.ReadOnlyState = true;
            this.mNumberOfModulesView.Value = "";
            this.mNumberOfModulesView.ValuePanelWidth = 121;
            // 
            // mIntegratedSampleConditionerInstalledView
            // 
            resources.ApplyResources(this.mIntegratedSampleConditionerInstalledView, "mIntegratedSampleConditionerInstalledView");
            this.mIntegratedSampleConditionerInstalledView.DisplayName = "Integrated sample conditioner";
            this.mIntegratedSampleConditionerInstalledView.Name = "mIntegratedSampleConditionerInstalledView";
            this.mIntegratedSampleConditionerInstalledView.ReadOnlyState = true;
            this.mIntegratedSampleConditionerInstalledView.Value = "";
            this.mIntegratedSampleConditionerInstalledView.ValuePanelWidth = 121;
            // 
            // mSerialNumberView
            // 
            resources.ApplyResources(this.mSerialNumberView, "mSerialNumberView");
            this.mSerialNumberView.DisplayName = "Serial number";
            this.mSerialNumberView.Name = "mSerialNumberView";
            this.mSerialNumberView.ReadOnlyState = true;
            this.mSerialNumberView.Value = "";
            this.mSerialNumberView.ValuePanelWidth = 121;
            // 
            // mPartNumberView
            // 
            resources.ApplyResources(this.mPartNumberView, "mPartNumberView");
            this.mPartNumberView.DisplayName = "Part number";
            this.mPartNumberView.Name = "mPartNumberView";
            this.mPartNumberView.ReadOnlyState = true;
            this.mPartNumberView.Value = "";
            this.mPartNumberView.ValuePanelWidth = 121;
            // 
            // mCommunicatIonGroupbox
            // 
            this.mCommunicatIonGroupbox.Controls.Add(this.mUseHostNameAddress);
            this.mCommunicatIonGroupbox.Controls.Add(this.mUseIPAddressOption);
            this.mCommunicatIonGroupbox.Controls.Add(this.mHostnameView);
            this.mCommunicatIonGroupbox.Controls.Add(this.mIPAddressView);
            this.mCommunicatIonGroupbox.Controls.Add(this.mActivateCommunicationButton);
            resources.ApplyResources(this.mCommunicatIonGroupbox, "mCommunicatIonGroupbox");
            this.mCommunicatIonGroupbox.Name = "mCommunicatIonGroupbox";
            this.mCommunicatIonGroupbox.TabStop = false;
            // 
            // mUseHostNameAddress
            // 
            resources.ApplyResources(this.mUseHostNameAddress, "mUseHostNameAddress");
            this.mUseHostNameAddress.Name = "mUseHostNameAddress";
            this.mUseHostNameAddress.UseVisualStyleBackColor = true;
            this.mUseHostNameAddress.CheckedChanged += new System.EventHandler(this.mUseHostNameAddress_CheckedChanged);
            // 
            // mUseIPAddressOption
            // 
            resources.ApplyResources(this.mUseIPAddressOption, "mUseIPAddressOption");
            this.mUseIPAddressOption.Checked = true;
            this.mUseIPAddressOption.Name = "mUseIPAddressOption";
            this.mUseIPAddressOption.TabStop = true;
            this.mUseIPAddressOption.UseVisualStyleBackColor = true;
            this.mUseIPAddressOption.CheckedChanged += new System.EventHandler(this.mUseIPAddressOption_CheckedChanged);
            // 
            // mHostnameView
            // 
            resources.ApplyResources(this.mHostnameView, "mHostnameView");
            this.mHostnameView.DisplayName = "Hostname";
            this.mHostnameView.Name = "mHostnameView";
            this.mHostnameView.ReadOnlyState = false;
            this.mHostnameView.Value = "";
            this.mHostnameView.ValuePanelWidth = 121;
            // 
            // mIPAddressView
            // 
            resources.ApplyResources(this.mIPAddressView, "mIPAddressView");
            this.mIPAddressView.DisplayName = "IP address";
            this.mIPAddressView.Name = "mIPAddressView";
            this.mIPAddressView.ReadOnlyState = false;
            this.mIPAddressView.Value = "";
            this.mIPAddressView.ValuePanelWidth = 121;
            // 
            // mActivateCommunicationButton
            // 
            resources.ApplyResources(this.mActivateCommunicationButton, "mActivateCommunicationButton");
            this.mActivateCommunicationButton.Name = "mActivateCommunicationButton";
            this.mActivateCommunicationButton.UseVisualStyleBackColor = true;
            this.mActivateCommunicationButton.Click += new System.EventHandler(this.mActivateCommunicationButton_Click);
            // 
            // mModulesConfigurationTabPage
            // 
            this.mModulesConfigurationTabPage.Controls.Add(this.mPressureUnitView);
            this.mModulesConfigurationTabPage.Controls.Add(this.mModulesConfigurationGroup);
            this.mModulesConfigurationTabPage.Controls.Add(this.mCarrierGasGroup);
            resources.ApplyResources(this.mModulesConfigurationTabPage, "mModulesConfigurationTabPage");
            this.mModulesConfigurationTabPage.Name = "mModulesConfigurationTabPage";
            this.mModulesConfigurationTabPage.UseVisualStyleBackColor = true;
            // 
            // mPressureUnitView
            // 
            this.mPressureUnitView.ComboBoxWidth = 120;
            this.mPressureUnitView.DisplayName = "Pressure unit";
            resources.ApplyResources(this.mPressureUnitView, "mPressureUnitView");
            this.mPressureUnitView.Name = "mPressureUnitView";
            this.mPressureUnitView.ReadOnlyState = false;
            this.mPressureUnitView.Value = -1;
            // 
            // mModulesConfigurationGroup
            // 
            this.mModulesConfigurationGroup.Controls.Add(this.mSpecificModuleConfigurationView);
            resources.ApplyResources(this.mModulesConfigurationGroup, "mModulesConfigurationGroup");
            this.mModulesConfigurationGroup.Name = "mModulesConfigurationGroup";
            this.mModulesConfigurationGroup.TabStop = false;
            // 
            // mSpecificModuleConfigurationView
            // 
            this.mSpecificModuleConfigurationView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.mSpecificModuleConfigurationView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.mSpecificModuleConfigurationView.BackColor = global::System.Drawing.SystemColors.Window;
            this.mSpecificModuleConfigurationView.BackgroundColor = global::System.Drawing.SystemColors.Window;
            columnLayout7.AutoSizeColumnMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            columnLayout7.FillWeight = 70F;
            columnLayout7.MinimumWidth = 5;
            columnLayout7.Width = 70;
            columnLayout8.AutoSizeColumnMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            columnLayout8.FillWeight = 100F;
            columnLayout8.MinimumWidth = 5;
            columnLayout8.Width = 100;
            columnLayout9.AutoSizeColumnMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            columnLayout9.FillWeight = 100F;
            columnLayout9.MinimumWidth = 5;
            columnLayout9.Width = 100;
            columnLayout10.AutoSizeColumnMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            columnLayout10.FillWeight = 100F;
            columnLayout10.MinimumWidth = 5;
            columnLayout10.Width = 100;
            columnLayout11.AutoSizeColumnMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            columnLayout11.FillWeight = 100F;
            columnLayout11.MinimumWidth = 5;
            columnLayout11.Width = 100;
            columnLayout12.AutoSizeColumnMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            columnLayout12.FillWeight = 100F;
            columnLayout12.MinimumWidth = 5;
            columnLayout12.Width = 100;
            columnLayout13.AutoSizeColumnMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            columnLayout13.FillWeight = 120F;
            columnLayout13.MinimumWidth = 100;
            columnLayout13.Width = 120;
            columnLayout14.AutoSizeColumnMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            columnLayout14.FillWeight = 120F;
            columnLayout14.MinimumWidth = 100;
            columnLayout14.Width = 120;
            columnLayout15.AutoSizeColumnMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            columnLayout15.FillWeight = 120F;
            columnLayout15.MinimumWidth = 100;
            columnLayout15.Width = 120;
            columnLayout16.AutoSizeColumnMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            columnLayout16.FillWeight = 100F;
            columnLayout16.MinimumWidth = 5;
            columnLayout16.Width = 100;
            this.mSpecificModuleConfigurationView.ColumnsLayout.Add(columnLayout7);
            this.mSpecificModuleConfigurationView.ColumnsLayout.Add(columnLayout8);
            this.mSpecificModuleConfigurationView.ColumnsLayout.Add(columnLayout9);
            this.mSpecificModuleConfigurationView.ColumnsLayout.Add(columnLayout10);
            this.mSpecificModuleConfigurationView.ColumnsLayout.Add(columnLayout11);
            this.mSpecificModuleConfigurationView.ColumnsLayout.Add(columnLayout12);
            this.mSpecificModuleConfigurationView.ColumnsLayout.Add(columnLayout13);
            this.mSpecificModuleConfigurationView.ColumnsLayout.Add(columnLayout14);
            this.mSpecificModuleConfigurationView.ColumnsLayout.Add(columnLayout15);
            this.mSpecificModuleConfigurationView.ColumnsLayout.Add(columnLayout16);
            this.mSpecificModuleConfigurationView.DisplayName = null;
            this.mSpecificModuleConfigurationView.ForTestMaximumRows = 0;
            this.mSpecificModuleConfigurationView.IndexColumnVisibility = true;
            resources.ApplyResources(this.mSpecificModuleConfigurationView, "mSpecificModuleConfigurationView");
            this.mSpecificModuleConfigurationView.MultipleSelection = true;
            this.mSpecificModuleConfigurationView.Name = "mSpecificModuleConfigurationView";
            this.mSpecificModuleConfigurationView.ReadOnlyState = false;
            this.mSpecificModuleConfigurationView.RemoveSelectionOnGridLeave = true;
            this.mSpecificModuleConfigurationView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.RowHeaderSelect;
            this.mSpecificModuleConfigurationView.ShowRowHeaderColumn = false;
            this.mSpecificModuleConfigurationView.TableBorderStyle = System.Windows.Forms.BorderStyle.None;
            // 
            // mCarrierGasGroup
            // 
            this.mCarrierGasGroup.Controls.Add(this.mC4ConnectedToGasView);
            this.mCarrierGasGroup.Controls.Add(this.mC2ConnectedToGasView);
            this.mCarrierGasGroup.Controls.Add(this.mC4GasConnectorView);
            this.mCarrierGasGroup.Controls.Add(this.mC3GasConnectorView);
            this.mCarrierGasGroup.Controls.Add(this.mC2GasConnectorView);
            this.mCarrierGasGroup.Controls.Add(this.mC1GasConnectorView);
            resources.ApplyResources(this.mCarrierGasGroup, "mCarrierGasGroup");
            this.mCarrierGasGroup.Name = "mCarrierGasGroup";
            this.mCarrierGasGroup.TabStop = false;
            // 
            // mC4ConnectedToGasView
            // 
            resources.ApplyResources(this.mC4ConnectedToGasView, "mC4ConnectedToGasView");
            this.mC4ConnectedToGasView.DisplayName = "C4 connected to gas";
            this.mC4ConnectedToGasView.Name = "mC4ConnectedToGasView";
            this.mC4ConnectedToGasView.ReadOnlyState = false;
            this.mC4ConnectedToGasView.Value = false;
            // 
            // mC2ConnectedToGasView
            // 
            resources.ApplyResources(this.mC2ConnectedToGasView, "mC2ConnectedToGasView");
            this.mC2ConnectedToGasView.DisplayName = "C2 connected to gas";
            this.mC2ConnectedToGasView.Name = "mC2ConnectedToGasView";
            this.mC2ConnectedToGasView.ReadOnlyState = false;
            this.mC2ConnectedToGasView.Value = false;
            // 
            // mC4GasConnectorView
            // 
            this.mC4GasConnectorView.ComboBoxWidth = 121;
            this.mC4GasConnectorView.DisplayName = "Gas connector C4";
            resources.ApplyResources(this.mC4GasConnectorView, "mC4GasConnectorView");
            this.mC4GasConnectorView.Name = "mC4GasConnectorView";
            this.mC4GasConnectorView.ReadOnlyState = false;
            this.mC4GasConnectorView.Value = -1;
            // 
            // mC3GasConnectorView
            // 
            this.mC3GasConnectorView.ComboBoxWidth = 121;
            this.mC3GasConnectorView.DisplayName = "Gas connector C3";
            resources.ApplyResources(this.mC3GasConnectorView, "mC3GasConnectorView");
            this.mC3GasConnectorView.Name = "mC3GasConnectorView";
            this.mC3GasConnectorView.ReadOnlyState = false;
            this.mC3GasConnectorView.Value = -1;
            // 
            // mC2GasConnectorView
            // 
            this.mC2GasConnectorView.ComboBoxWidth = 121;
            this.mC2GasConnectorView.DisplayName = "Gas connector C2";
            resources.ApplyResources(this.mC2GasConnectorView, "mC2GasConnectorView");
            this.mC2GasConnectorView.Name = "mC2GasConnectorView";
            this.mC2GasConnectorView.ReadOnlyState = false;
            this.mC2GasConnectorView.Value = -1;
            // 
            // mC1GasConnectorView
            // 
            this.mC1GasConnectorView.ComboBoxWidth = 121;
            this.mC1GasConnectorView.DisplayName = "Gas connector C1";
            resources.ApplyResources(this.mC1GasConnectorView, "mC1GasConnectorView");
            this.mC1GasConnectorView.Name = "mC1GasConnectorView";
            this.mC1GasConnectorView.ReadOnlyState = false;
            this.mC1GasConnectorView.Value = -1;
            // 
            // mHardwareZonesImageList
            // 
            this.mHardwareZonesImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mHardwareZonesImageList.ImageStream")));
            this.mHardwareZonesImageList.TransparentColor = global::System.Drawing.Color.Transparent;
            this.mHardwareZonesImageList.Images.SetKeyName(0, "Communication_64.png");
            this.mHardwareZonesImageList.Images.SetKeyName(1, "Generic_instrument_injector_64.png");
            this.mHardwareZonesImageList.Images.SetKeyName(2, "Columnpneumatics_64.png");
            this.mHardwareZonesImageList.Images.SetKeyName(3, "oven_64.png");
            this.mHardwareZonesImageList.Images.SetKeyName(4, "Generic_instrument_detector_64.png");
            // 
            // mStatusBarView
            // 
            resources.ApplyResources(this.mStatusBarView, "mStatusBarView");
            this.mStatusBarView.Name = "mStatusBarView";
            // 
            // ConfigurationView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mHardwareZonesTabControl);
            this.Controls.Add(this.mStatusBarView);
            this.Name = "ConfigurationView";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ConfigurationView_HelpRequested);
            this.mHardwareZonesTabControl.ResumeLayout(false);
            this.mCommunicationTabPage.ResumeLayout(false);
            this.mGeneralModuleInformationGroup.ResumeLayout(false);
            this.mInstrumentInformation.ResumeLayout(false);
            this.mInstrumentInformation.PerformLayout();
            this.mCommunicatIonGroupbox.ResumeLayout(false);
            this.mCommunicatIonGroupbox.PerformLayout();
            this.mModulesConfigurationTabPage.ResumeLayout(false);
            this.mModulesConfigurationGroup.ResumeLayout(false);
            this.mCarrierGasGroup.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl mHardwareZonesTabControl;
        private System.Windows.Forms.ImageList mHardwareZonesImageList;
        private System.Windows.Forms.TabPage mCommunicationTabPage;
        private Persistent.Drivers.TestableControls.TestableButton mActivateCommunicationButton;
        private Persistent.Drivers.Views.TextBoxView mIPAddressView;
        private Persistent.Drivers.Views.StatusBarView mStatusBarView;
        private System.Windows.Forms.GroupBox mCommunicatIonGroupbox;
        private System.Windows.Forms.GroupBox mInstrumentInformation;
        private Persistent.Drivers.Views.TextBoxView mNumberOfModulesView;
        private Persistent.Drivers.Views.TextBoxView mIntegratedSampleConditionerInstalledView;
        private Persistent.Drivers.Views.TextBoxView mSerialNumberView;
        private Persistent.Drivers.Views.TextBoxView mPartNumberView;
        private System.Windows.Forms.GroupBox mGeneralModuleInformationGroup;
        private Persistent.Drivers.Views.TableView mGeneralModuleInformationView;
        private System.Windows.Forms.TabPage mModulesConfigurationTabPage;
        private System.Windows.Forms.GroupBox mCarrierGasGroup;
        private Persistent.Drivers.Views.TableView mSpecificModuleConfigurationView;
        private System.Windows.Forms.GroupBox mModulesConfigurationGroup;
        private Persistent.Drivers.Views.CheckBoxView mC4ConnectedToGasView;
        private Persistent.Drivers.Views.CheckBoxView mC2ConnectedToGasView;
        private Persistent.Drivers.Views.ComboBoxView mC4GasConnectorView;
        private Persistent.Drivers.Views.ComboBoxView mC3GasConnectorView;
        private Persistent.Drivers.Views.ComboBoxView mC2GasConnectorView;
        private Persistent.Drivers.Views.ComboBoxView mC1GasConnectorView;
        private Persistent.Drivers.Views.TextBoxView mRemoteIOBoardView;
        private Persistent.Drivers.Views.ComboBoxView mPressureUnitView;
        private Persistent.Drivers.Views.TextBoxView mHostnameView;
        private System.Windows.Forms.RadioButton mUseHostNameAddress;
        private System.Windows.Forms.RadioButton mUseIPAddressOption;
    }
}
