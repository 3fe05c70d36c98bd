/*
 * Method editing screen with a tab control (a General page of scan, inlet heater and sample
 * conditioner fields, plus up to four module pages), a red status error label and a collapsible
 * read-only resolution panel. Callers reach each field through the IMethodView properties, set
 * NumberOfModulesDisplayed to choose the module tabs, and call IsValid to gather invalid
 * parameters page by page into one message box. Until the module count is set, only the General
 * tab shows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Persistent.Drivers.Utilities;
using Persistent.Drivers.Views;
using Nortadex.Drivers.FusionGC.Resource;
using Nortadex.Drivers.FusionGC.Utilities;
namespace Nortadex.Drivers.FusionGC.Views.Method
{
    public class MethodView : UserControl, IMethodView
    {
        #region Constructor and Destructor
        public MethodView()
            : this(new HelpLauncher())
        {
        }

        /// <summary>
        /// ShowHelp goes through the supplied launcher; the parameterless constructor passes a new
        /// HelpLauncher.
        /// </summary>
        public MethodView(IHelpLauncher helpLauncher)
        {
            // Copies the thread's formatting culture into its UI culture; this must precede
            // InitializeComponent, which loads localized text and layout through the resource
            // manager.
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            InitializeComponent();
            SetErrorText(string.Empty);
            MethodResolutionTextVisible = false;
            mHelpLauncher = helpLauncher;

            // The designer adds all five pages; only General stays until NumberOfModulesDisplayed
            // rebuilds the tab set.
            mHardwareZonesTabControl.TabPages.Clear();
            mHardwareZonesTabControl.TabPages.Add(mGeneralTabPage);
        }

        /// <summary>
        /// Disposes the designer container, which owns the image list; the base class disposes the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region IMethodView Members

        public void SetErrorText( string text )
        {
            mToolStripErrorStatusLabel.Text = text;
        }
        
        /// <summary>
        /// Collapsing the lower split panel hides the resolution text; the constructor starts it
        /// hidden.
        /// </summary>
        public bool MethodResolutionTextVisible 
        {
            get { return !mSplitContainer.Panel2Collapsed; }
            set { mSplitContainer.Panel2Collapsed = !value; }
        }

        /// <summary>
        /// Replaces the read-only text box contents with one string per line; an empty collection
        /// clears it.
        /// </summary>
        public void SetMethodResolutionText( System.Collections.ObjectModel.Collection<string> text )
        {
            mMethodResolutionTextBox.Lines = text.ToArray();
        }

        /// <summary>
        /// The General tab has its own help topic; every module tab shares the module topic.
        /// </summary>
        public void ShowHelp()
        {
            if( mHardwareZonesTabControl.SelectedTab == mGeneralTabPage )
            {
                mHelpLauncher.ShowHelp( this, HelpLauncher.GeneralParameterMethodPageTopicId );
                return;
            }
            mHelpLauncher.ShowHelp( this, HelpLauncher.ModuleMethodPageTopicId );
        }

        public bool IsValid()
        {
            // Moving focus through all nested controls, wrapping and ignoring tab stops, raises
            // leave and validation events on the focused control, so a value still being typed is
            // handled before the checks below.
            SelectNextControl(this, true, false, true, true);
            StringBuilder invalidList = new StringBuilder(string.Empty);
            // Every page is checked, even one whose tab is not shown; errors are grouped under a
            // heading, a resource string for General and DisplayName for modules.
            AppendErrorsIfAny( invalidList, mGeneralTabPage, Resources.GeneralParameters);
            AppendErrorsIfAny( invalidList, mModuleATabPage, mModuleAMethodView.DisplayName );            
            AppendErrorsIfAny( invalidList, mModuleBTabPage, mModuleBMethodView.DisplayName );
            AppendErrorsIfAny( invalidList, mModuleCTabPage, mModuleCMethodView.DisplayName );
            AppendErrorsIfAny( invalidList, mModuleDTabPage, mModuleDMethodView.DisplayName );
            
            
            string error = invalidList.ToString();

            // Any collected text means at least one invalid parameter: all are shown together in
            // one error box and false is returned.
            if( string.IsNullOrEmpty(error) == false)
            {
                MessageBoxServer.MainServer.Show(this, error, Resources.InstrumentSetup, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// A true argument enables the whole view.
        /// </summary>
        public void SetEditionAllowed(bool editionAllowed)
        {
            Enabled = editionAllowed;
        }

        public ITextView SamplingTimeView 
        {
            get { return mSamplingTimeView; }
        }

        public IBooleanView ScanEventsContinuousView 
        {
            get { return mContinuousCheckView; }
        }

        public ITextView SampleInletHeaterTemperatureView 
        {
            get { return mSampleInletHeaterTemperatureView; }
        }

        public IBooleanView SampleInletHeaterEnableView 
        {
            get { return mEnableInletHeaterCheckView; }
        }

        /// <summary>
        /// Shows or hides the whole inlet heater group, its enable box and temperature field
        /// together.
        /// </summary>
        public bool SampleInletHeaderVisible
        {
            get { return mSampleInletHeaterGroup.Visible; }
            set { mSampleInletHeaterGroup.Visible = value; }
        }

        /// <summary>
        /// Shows or hides the conditioner group with its heater, flow rate and purge time fields.
        /// </summary>
        public bool IsSampleConditionerVisible
        {
            get { return mSampleConditionerGroup.Visible; }
            set { mSampleConditionerGroup.Visible = value; }
        }

        public IModuleMethodView ModuleAMethodView
        {
            get { return mModuleAMethodView; }
        }

        public IModuleMethodView ModuleBMethodView
        {
            get { return mModuleBMethodView; }
        }

        public IModuleMethodView ModuleCMethodView
        {
            get { return mModuleCMethodView; }
        }

        public IModuleMethodView ModuleDMethodView
        {
            get { return mModuleDMethodView; }
        }

        public int NumberOfModulesDisplayed
        {
            get { return 0; }
            // Setting the count rebuilds the tab set through ControlTabPageVisibility.
            set { ControlTabPageVisibility(value); }
        }

        public IBooleanView SampleConditionerEnableHeaterView
        {
            get { return mEnableSampleConditionerHeaterView; }
        }

        public IEnumView SampleConditionerPurgeFlowRateView
        {
            get { return mFlowRateView; }
        }


        public ITextView SampleConditionerPurgeTimeView
        {
            get { return mPurgeTimeView; }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Rebuilds the tabs from scratch so repeated calls never duplicate pages: General first,
        /// then one module page per count in A to D order. Example: 2 gives General, A, B; 0 or a
        /// negative gives General alone; anything above 4 gives all five.
        /// </summary>
        private void  ControlTabPageVisibility(int moduleCount )
        {
            mHardwareZonesTabControl.TabPages.Clear();
            mHardwareZonesTabControl.TabPages.Add(mGeneralTabPage);
            if(moduleCount > 0)
            {
                mHardwareZonesTabControl.TabPages.Add(mModuleATabPage);
            }
            if(moduleCount > 1)
            {
                mHardwareZonesTabControl.TabPages.Add(mModuleBTabPage);
            }
            if(moduleCount > 2)
            {
                mHardwareZonesTabControl.TabPages.Add(mModuleCTabPage);
            }
            if(moduleCount > 3)
            {
                mHardwareZonesTabControl.TabPages.Add(mModuleDTabPage);
            }
        }

        /// <summary>
        /// Collects the invalid entries found under the control, then appends the name with a colon
        /// and each entry on its own line. Example: two entries under a module yield three lines;
        /// an empty list appends nothing.
        /// </summary>
        private void AppendErrorsIfAny( StringBuilder errorString, System.Windows.Forms.Control control, string name )
        {
            List<string> invalidList = new List<string>();
            Persistent.Drivers.Views.Helpers.FindInvalidParameters(invalidList, control, false);
            if( invalidList.Count > 0 )
            {
                errorString.Append( name + ":" + Environment.NewLine );
                for( int index = 0; index < invalidList.Count; ++index )
                {
                    errorString.Append(  invalidList[index] + Environment.NewLine );
                }
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Layout is suspended while the controls are created and nested, localized sizes and text
        /// come from the MethodView resources, and the four module views receive identical column,
        /// detector and injector group names.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MethodView));
            this.mHardwareZonesImageList = new System.Windows.Forms.ImageList(this.components);
            this.mSplitContainer = new System.Windows.Forms.SplitContainer();
            this.mHardwareZonesTabControl = new System.Windows.Forms.TabControl();
            this.mGeneralTabPage = new System.Windows.Forms.TabPage();
            this.mSampleConditionerGroup = new System.Windows.Forms.GroupBox();
            this.mFlowRateView = new Persistent.Drivers.Views.ComboBoxView();
            this.mEnableSampleConditionerHeaterView = new Persistent.Drivers.Views.CheckBoxView();
            this.mPurgeTimeView = new Persistent.Drivers.Views.TextBoxView();
            this.mSampleInletHeaterGroup = new System.Windows.Forms.GroupBox();
            this.mEnableInletHeaterCheckView = new Persistent.Drivers.Views.CheckBoxView();
            this.mSampleInletHeaterTemperatureView = new Persistent.Drivers.Views.TextBoxView();
            this.mScanEventsGroup = new System.Windows.Forms.GroupBox();
            this.mContinuousCheckView = new Persistent.Drivers.Views.CheckBoxView();
            this.mSamplingTimeView = new Persistent.Drivers.Views.TextBoxView();
            this.mModuleATabPage = new System.Windows.Forms.TabPage();
            this.mModuleAMethodView = new ModuleMethodView();
            this.mModuleBTabPage = new System.Windows.Forms.TabPage();
            this.mModuleBMethodView = new ModuleMethodView();
            this.mModuleCTabPage = new System.Windows.Forms.TabPage();
            this.mModuleCMethodView = new ModuleMethodView();
            this.mModuleDTabPage = new System.Windows.Forms.TabPage();
            this.mModuleDMethodView = new ModuleMethodView();
            this.mStatusStrip = new System.Windows.Forms.StatusStrip();
            this.mToolStripErrorStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.mToolStripStatusLabelEmpty = new System.Windows.Forms.ToolStripStatusLabel();
            this.mMethodResolutionTextBox = new System.Windows.Forms.TextBox();
            this.mSplitContainer.Panel1.SuspendLayout();
            this.mSplitContainer.Panel2.SuspendLayout();
            this.mSplitContainer.SuspendLayout();
            this.mHardwareZonesTabControl.SuspendLayout();
            this.mGeneralTabPage.SuspendLayout();
            this.mSampleConditionerGroup.SuspendLayout();
            this.mSampleInletHeaterGroup.SuspendLayout();
            this.mScanEventsGroup.SuspendLayout();
            this.mModuleATabPage.SuspendLayout();
            this.mModuleBTabPage.SuspendLayout();
            this.mModuleCTabPage.SuspendLayout();
            this.mModuleDTabPage.SuspendLayout();
            this.mStatusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // mHardwareZonesImageList
            // 
            this.mHardwareZonesImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mHardwareZonesImageList.ImageStream")));
            this.mHardwareZonesImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.mHardwareZonesImageList.Images.SetKeyName(0, "Generic_instrument_injector_64.png");
            this.mHardwareZonesImageList.Images.SetKeyName(1, "Columnpneumatics_64.png");
            this.mHardwareZonesImageList.Images.SetKeyName(2, "oven_64.png");
            this.mHardwareZonesImageList.Images.SetKeyName(3, "Generic_instrument_detector_64.png");
            // 
            // mSplitContainer
            // 
            resources.ApplyResources(this.mSplitContainer, "mSplitContainer");
            this.mSplitContainer.Name = "mSplitContainer";
            this.mSplitContainer.Panel1.Controls.Add(this.mHardwareZonesTabControl);
            this.mSplitContainer.Panel1.Controls.Add(this.mStatusStrip);
            this.mSplitContainer.Panel2.Controls.Add(this.mMethodResolutionTextBox);
            // 
            // mHardwareZonesTabControl
            // 
            resources.ApplyResources(this.mHardwareZonesTabControl, "mHardwareZonesTabControl");
            this.mHardwareZonesTabControl.Controls.Add(this.mGeneralTabPage);
            this.mHardwareZonesTabControl.Controls.Add(this.mModuleATabPage);
            this.mHardwareZonesTabControl.Controls.Add(this.mModuleBTabPage);
            this.mHardwareZonesTabControl.Controls.Add(this.mModuleCTabPage);
            this.mHardwareZonesTabControl.Controls.Add(this.mModuleDTabPage);
            this.mHardwareZonesTabControl.ImageList = this.mHardwareZonesImageList;
            this.mHardwareZonesTabControl.Name = "mHardwareZonesTabControl";
            this.mHardwareZonesTabControl.SelectedIndex = 0;
            // 
            // mGeneralTabPage
            // 
            this.mGeneralTabPage.Controls.Add(this.mSampleConditionerGroup);
            this.mGeneralTabPage.Controls.Add(this.mSampleInletHeaterGroup);
            this.mGeneralTabPage.Controls.Add(this.mScanEventsGroup);
            resources.ApplyResources(this.mGeneralTabPage, "mGeneralTabPage");
            this.mGeneralTabPage.Name = "mGeneralTabPage";
            this.mGeneralTabPage.UseVisualStyleBackColor = true;
            // 
            // mSampleConditionerGroup
            // 
            this.mSampleConditionerGroup.Controls.Add(this.mFlowRateView);
            this.mSampleConditionerGroup.Controls.Add(this.mEnableSampleConditionerHeaterView);
            this.mSampleConditionerGroup.Controls.Add(this.mPurgeTimeView);
            resources.ApplyResources(this.mSampleConditionerGroup, "mSampleConditionerGroup");
            this.mSampleConditionerGroup.Name = "mSampleConditionerGroup";
            this.mSampleConditionerGroup.TabStop = false;
            // 
            // mFlowRateView
            // 
            this.mFlowRateView.ComboBoxWidth = 121;
            this.mFlowRateView.DisplayName = "Flow rate";
            resources.ApplyResources(this.mFlowRateView, "mFlowRateView");
            this.mFlowRateView.Name = "mFlowRateView";
            this.mFlowRateView.ReadOnlyState = false;
            this.mFlowRateView.Value = -1;
            // 
            // mEnableSampleConditionerHeaterView
            // 
            resources.ApplyResources(this.mEnableSampleConditionerHeaterView, "mEnableSampleConditionerHeaterView");
            this.mEnableSampleConditionerHeaterView.DisplayName = "Enable heater";
            this.mEnableSampleConditionerHeaterView.Name = "mEnableSampleConditionerHeaterView";
            this.mEnableSampleConditionerHeaterView.ReadOnlyState = false;
            this.mEnableSampleConditionerHeaterView.Value = false;
            // 
            // mPurgeTimeView
            // 
            resources.ApplyResources(this.mPurgeTimeView, "mPurgeTimeView");
            this.mPurgeTimeView.DisplayName = "Purge time";
            this.mPurgeTimeView.Name = "mPurgeTimeView";
            this.mPurgeTimeView.ReadOnlyState = false;
            this.mPurgeTimeView.Value = "";
            this.mPurgeTimeView.ValuePanelWidth = 121;
            // 
            // mSampleInletHeaterGroup
            // 
            this.mSampleInletHeaterGroup.Controls.Add(this.mEnableInletHeaterCheckView);
            this.mSampleInletHeaterGroup.Controls.Add(this.mSampleInletHeaterTemperatureView);
            resources.ApplyResources(this.mSampleInletHeaterGroup, "mSampleInletHeaterGroup");
            this.mSampleInletHeaterGroup.Name = "mSampleInletHeaterGroup";
            this.mSampleInletHeaterGroup.TabStop = false;
            // 
            // mEnableInletHeaterCheckView
            // 
            resources.ApplyResources(this.mEnableInletHeaterCheckView, "mEnableInletHeaterCheckView");
            this.mEnableInletHeaterCheckView.DisplayName = "Enable";
            this.mEnableInletHeaterCheckView.Name = "mEnableInletHeaterCheckView";
            this.mEnableInletHeaterCheckView.ReadOnlyState = false;
            this.mEnableInletHeaterCheckView.Value = false;
            // 
            // mSampleInletHeaterTemperatureView
            // 
            resources.ApplyResources(this.mSampleInletHeaterTemperatureView, "mSampleInletHeaterTemperatureView");
            this.mSampleInletHeaterTemperatureView.DisplayName = "Temperature";
            this.mSampleInletHeaterTemperatureView.Name = "mSampleInletHeaterTemperatureView";
            this.mSampleInletHeaterTemperatureView.ReadOnlyState = false;
            this.mSampleInletHeaterTemperatureView.Value = "";
            this.mSampleInletHeaterTemperatureView.ValuePanelWidth = 121;
            // 
            // mScanEventsGroup
            // 
            this.mScanEventsGroup.Controls.Add(this.mContinuousCheckView);
            this.mScanEventsGroup.Controls.Add(this.mSamplingTimeView);
            resources.ApplyResources(this.mScanEventsGroup, "mScanEventsGroup");
            this.mScanEventsGroup.Name = "mScanEventsGroup";
            this.mScanEventsGroup.TabStop = false;
            // 
            // mContinuousCheckView
            // 
            resources.ApplyResources(this.mContinuousCheckView, "mContinuousCheckView");
            this.mContinuousCheckView.DisplayName = "Continuous";
            this.mContinuousCheckView.Name = "mContinuousCheckView";
            this.mContinuousCheckView.ReadOnlyState = false;
            this.mContinuousCheckView.Value = false;
            // 
            // mSamplingTimeView
            // 
            resources.ApplyResources(this.mSamplingTimeView, "mSamplingTimeView");
            this.mSamplingTimeView.DisplayName = "Sampling time";
            this.mSamplingTimeView.Name = "mSamplingTimeView";
            this.mSamplingTimeView.ReadOnlyState = false;
            this.mSamplingTimeView.Value = "";
            this.mSamplingTimeView.ValuePanelWidth = 121;
            // 
            // mModuleATabPage
            // 
            this.mModuleATabPage.Controls.Add(this.mModuleAMethodView);
            resources.ApplyResources(this.mModuleATabPage, "mModuleATabPage");
            this.mModuleATabPage.Name = "mModuleATabPage";
            this.mModuleATabPage.UseVisualStyleBackColor = true;
            // 
            // mModuleAMethodView
            // 
            this.mModuleAMethodView.ColumnGroupName = "Column - Rt-Alumina Bond/KCl, 0.25mm (10m) [Rtx-5 (1m)]";
            this.mModuleAMethodView.DetectorGroupName = "Detector - TCD";
            this.mModuleAMethodView.DisplayName = null;
            resources.ApplyResources(this.mModuleAMethodView, "mModuleAMethodView");
            this.mModuleAMethodView.InjectorGroupName = "Injector - Fixed volume";
            this.mModuleAMethodView.Name = "mModuleAMethodView";
            // 
            // mModuleBTabPage
            // 
            this.mModuleBTabPage.Controls.Add(this.mModuleBMethodView);
            resources.ApplyResources(this.mModuleBTabPage, "mModuleBTabPage");
            this.mModuleBTabPage.Name = "mModuleBTabPage";
            this.mModuleBTabPage.UseVisualStyleBackColor = true;
            // 
            // mModuleBMethodView
            // 
            this.mModuleBMethodView.ColumnGroupName = "Column - Rt-Alumina Bond/KCl, 0.25mm (10m) [Rtx-5 (1m)]";
            this.mModuleBMethodView.DetectorGroupName = "Detector - TCD";
            this.mModuleBMethodView.DisplayName = null;
            resources.ApplyResources(this.mModuleBMethodView, "mModuleBMethodView");
            this.mModuleBMethodView.InjectorGroupName = "Injector - Fixed volume";
            this.mModuleBMethodView.Name = "mModuleBMethodView";
            // 
            // mModuleCTabPage
            // 
            this.mModuleCTabPage.Controls.Add(this.mModuleCMethodView);
            resources.ApplyResources(this.mModuleCTabPage, "mModuleCTabPage");
            this.mModuleCTabPage.Name = "mModuleCTabPage";
            this.mModuleCTabPage.UseVisualStyleBackColor = true;
            // 
            // mModuleCMethodView
            // 
            this.mModuleCMethodView.ColumnGroupName = "Column - Rt-Alumina Bond/KCl, 0.25mm (10m) [Rtx-5 (1m)]";
            this.mModuleCMethodView.DetectorGroupName = "Detector - TCD";
            this.mModuleCMethodView.DisplayName = null;
            resources.ApplyResources(this.mModuleCMethodView, "mModuleCMethodView");
            this.mModuleCMethodView.InjectorGroupName = "Injector - Fixed volume";
            this.mModuleCMethodView.Name = "mModuleCMethodView";
            // 
            // mModuleDTabPage
            // 
            this.mModuleDTabPage.Controls.Add(this.mModuleDMethodView);
            resources.ApplyResources(this.mModuleDTabPage, "mModuleDTabPage");
            this.mModuleDTabPage.Name = "mModuleDTabPage";
            this.mModuleDTabPage.UseVisualStyleBackColor = true;
            // 
            // mModuleDMethodView
            // 
            this.mModuleDMethodView.ColumnGroupName = "Column - Rt-Alumina Bond/KCl, 0.25mm (10m) [Rtx-5 (1m)]";
            this.mModuleDMethodView.DetectorGroupName = "Detector - TCD";
            this.mModuleDMethodView.DisplayName = null;
            resources.ApplyResources(this.mModuleDMethodView, "mModuleDMethodView");
            this.mModuleDMethodView.InjectorGroupName = "Injector - Fixed volume";
            this.mModuleDMethodView.Name = "mModuleDMethodView";
            // 
            // mStatusStrip
            // 
            this.mStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mToolStripErrorStatusLabel,
            this.mToolStripStatusLabelEmpty});
            resources.ApplyResources(this.mStatusStrip, "mStatusStrip");
            this.mStatusStrip.Name = "mStatusStrip";
            this.mStatusStrip.SizingGrip = false;
            // 
            // mToolStripErrorStatusLabel
            // 
            this.mToolStripErrorStatusLabel.ForeColor = System.Drawing.Color.Red;
            this.mToolStripErrorStatusLabel.Name = "mToolStripErrorStatusLabel";
            resources.ApplyResources(this.mToolStripErrorStatusLabel, "mToolStripErrorStatusLabel");
            // 
            // mToolStripStatusLabelEmpty
            // 
            this.mToolStripStatusLabelEmpty.Name = "mToolStripStatusLabelEmpty";
            resources.ApplyResources(this.mToolStripStatusLabelEmpty, "mToolStripStatusLabelEmpty");
            this.mToolStripStatusLabelEmpty.Spring = true;
            // 
            // mMethodResolutionTextBox
            // 
            resources.ApplyResources(this.mMethodResolutionTextBox, "mMethodResolutionTextBox");
            this.mMethodResolutionTextBox.Name = "mMethodResolutionTextBox";
            this.mMethodResolutionTextBox.ReadOnly = true;
            // 
            // MethodView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mSplitContainer);
            this.Name = "MethodView";
            this.mSplitContainer.Panel1.ResumeLayout(false);
            this.mSplitContainer.Panel1.PerformLayout();
            this.mSplitContainer.Panel2.ResumeLayout(false);
            this.mSplitContainer.Panel2.PerformLayout();
            this.mSplitContainer.ResumeLayout(false);
            this.mHardwareZonesTabControl.ResumeLayout(false);
            this.mGeneralTabPage.ResumeLayout(false);
            this.mSampleConditionerGroup.ResumeLayout(false);
            this.mSampleConditionerGroup.PerformLayout();
            this.mSampleInletHeaterGroup.ResumeLayout(false);
            this.mSampleInletHeaterGroup.PerformLayout();
            this.mScanEventsGroup.ResumeLayout(false);
            this.mScanEventsGroup.PerformLayout();
            this.mModuleATabPage.ResumeLayout(false);
            this.mModuleBTabPage.ResumeLayout(false);
            this.mModuleCTabPage.ResumeLayout(false);
            this.mModuleDTabPage.ResumeLayout(false);
            this.mStatusStrip.ResumeLayout(false);
            this.mStatusStrip.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Opens the help topics chosen in ShowHelp; set once in the constructor.
        /// </summary>
        private IHelpLauncher mHelpLauncher;

        /// <summary>
        /// Owns the image list and is disposed with this view.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList mHardwareZonesImageList;
        private System.Windows.Forms.SplitContainer mSplitContainer;
        private System.Windows.Forms.TabControl mHardwareZonesTabControl;
        private System.Windows.Forms.TabPage mGeneralTabPage;
        private System.Windows.Forms.GroupBox mSampleConditionerGroup;
        private Persistent.Drivers.Views.ComboBoxView mFlowRateView;
        private Persistent.Drivers.Views.CheckBoxView mEnableSampleConditionerHeaterView;
        private Persistent.Drivers.Views.TextBoxView mPurgeTimeView;
        private System.Windows.Forms.GroupBox mSampleInletHeaterGroup;
        private Persistent.Drivers.Views.CheckBoxView mEnableInletHeaterCheckView;
        private Persistent.Drivers.Views.TextBoxView mSampleInletHeaterTemperatureView;
        private System.Windows.Forms.GroupBox mScanEventsGroup;
        private Persistent.Drivers.Views.CheckBoxView mContinuousCheckView;
        private Persistent.Drivers.Views.TextBoxView mSamplingTimeView;
        private System.Windows.Forms.TabPage mModuleATabPage;
        /// <summary>
        /// Module views A to D are handed out through the ModuleXMethodView properties, and their
        /// DisplayName serves as the error heading in IsValid.
        /// </summary>
        private ModuleMethodView mModuleAMethodView;
        private System.Windows.Forms.TabPage mModuleBTabPage;
        private ModuleMethodView mModuleBMethodView;
        private System.Windows.Forms.TabPage mModuleCTabPage;
        private ModuleMethodView mModuleCMethodView;
        private System.Windows.Forms.TabPage mModuleDTabPage;
        private ModuleMethodView mModuleDMethodView;
        private System.Windows.Forms.TextBox mMethodResolutionTextBox;
        private System.Windows.Forms.StatusStrip mStatusStrip;
        private System.Windows.Forms.ToolStripStatusLabel mToolStripErrorStatusLabel;
        private System.Windows.Forms.ToolStripStatusLabel mToolStripStatusLabelEmpty;
    }
}
