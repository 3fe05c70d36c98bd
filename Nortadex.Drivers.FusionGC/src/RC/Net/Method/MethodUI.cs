/*
 * Hosts the method-editing screen for the Rapid Control host. The control wraps an IMethodView,
 * fills itself with it, and pairs it with a MethodPresenter that shares the same
 * ConfigurationParameters and MethodParameters objects created in the constructor. The host pushes
 * configuration XML through SetConfigSettings and method XML through SetMethodSettings or
 * ResolveMethod, and reads the method back through GetMethodSettings. Deserialization failures are
 * reported through the LogEntry event rather than thrown. Expected-trace updates exist only after
 * SetConfigSettings has succeeded once, because that is where one ramped-program adapter per
 * module is built and the first four are wired to raise UpdateExpectedTrace.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Forms;

using Agilent.RapidControl.UI.MethodInterfaces;
using Agilent.RapidControl.Types;

using Nortadex.Drivers.FusionGC.BusinessObjects;
using Nortadex.Drivers.FusionGC.Logs;
using Nortadex.Drivers.FusionGC.Presenters;
using Nortadex.Drivers.FusionGC.Views.Method;

using Persistent.Drivers.Libraries.RCnet;
using Persistent.Drivers.Parameters;

namespace Nortadex.Drivers.FusionGC.RC.Net.Method
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Required for Rapid Control.")]
    public class MethodUI : UserControl, IRCUIMethodModifyState, IRCUIMethodModifyStateEvents, IRCUIMethodResolution, IRCUIMethodBase, IRCUIMethodBaseEvents, IRCUIMethodControlEvents, Agilent.RapidControl.IRCIFBase
    {
        /// <summary>
        /// The method parameters and the presenter are built on this instance; SetConfigSettings
        /// calls Deserialize on it and never reassigns the field, so they keep referring to the
        /// current configuration.
        /// </summary>
        private ConfigurationParameters mConfiguration;
        private MethodParameters mMethod;

        private IMethodView mMethodView;
        private UserControl mMethodViewAsControl;
        private MethodPresenter mMethodPresenter;
        
        /// <summary>
        /// Holds one adapter per installed module, indexed 0-based by module, and stays null until
        /// the first successful SetConfigSettings. Each successful call replaces the whole array.
        /// </summary>
        private RCRampedProgramToExpectedTrace[] mProgramToExpectedTraces;

        private IContainer components;

        public MethodUI()
            : this(new MethodView())
        {
        }

        /// <summary>
        /// Precondition: the view must derive from UserControl, since it is cast with as and its
        /// Width is read at once. The control is sized to the view before docking it with Fill, and
        /// the presenter is created last, once the view is in place.
        /// </summary>
        public MethodUI(IMethodView methodView)
        {
            LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture, "MethodUI.MethodUI()");
                
            InitializeComponent();
           
            mConfiguration = new ConfigurationParameters();
            mMethod = new MethodParameters(mConfiguration);
            
            mMethodView = methodView;
            mMethodViewAsControl = mMethodView as UserControl;
            this.ClientSize = new System.Drawing.Size(mMethodViewAsControl.Width, mMethodViewAsControl.Height);

            Controls.Add(mMethodViewAsControl);
            mMethodViewAsControl.Dock = DockStyle.Fill;
            mMethodPresenter = new MethodPresenter(mConfiguration, mMethod, mMethodView);
        }

        #region IRCUIMethodControl Members

        /// <summary>
        /// Tab activation is accepted but only traced; nothing in the view changes.
        /// </summary>
        public void ActivateTab(int deviceType, int data)
        {
            LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture, "MethodUI.ActivateTab()");
        }

        #endregion

        #region IRCUIMethodBase Members

        public void GetMethodSettings(out string xmlMethodSettings)
        {
            LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture, "MethodUI.GetMethodSettings()");
            xmlMethodSettings = mMethod.Serialize();
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Required for Rapid Control.")]
        public void SetConfigSettings(string xmlConfigSettings)
        {
            LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture, "MethodUI.SetConfigSettings()");

            DeserializationErrorCollection deserializationErrors;
            // On success the order matters: the method parameters adapt to the new configuration
            // first, the presenter then refreshes from them, and only then are the trace adapters
            // rebuilt from mMethod.ModuleParameters.
            if (mConfiguration.Deserialize(xmlConfigSettings, out deserializationErrors))
            {
                mMethod.ConfigurationChanged();
                mMethodPresenter.ConfigurationChanged();
                RegisterRampedTimeEvents();
            }
            else
            {
                // On failure nothing is notified, and any adapters from an earlier configuration
                // stay registered.
                DoLogEntry(Resource.Resources.FailedToApplyConfigurationSettings, deserializationErrors.BuildResolutionErrorReport());
            }
        }

        public void SetMethodSettings(string xmlMethodSettings)
        {
            LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture, "MethodUI.SetMethodSettings()");

            // Force control validation (fix RCP defect: the last edited field is not validated)
            SelectNextControl(this, true, false, true, true);

            // Disconnect BackFlushRun from TemperatureTimeProgram to avoid throwing an exception from events sent by the ColumnTemperatureProgramDataPresenter
            // when updating the MethodParameters. The connection will be established again by the MethodChanged() call.
            mMethodPresenter.DisconnectBackFlushFromTemperatureTimeProgram();

            // Update MethodParameters
            DeserializationErrorCollection methodDeserializationErrors;
            // If this fails, MethodChanged is not called, so the back-flush link disconnected
            // above stays disconnected until a later load succeeds.
            if (mMethod.Deserialize(xmlMethodSettings, out methodDeserializationErrors))
            {
                // Update other controls         
                mMethodPresenter.MethodChanged();
            }
            else
            {
                DoLogEntry(Resource.Resources.FailedToApplyMethodSettings, methodDeserializationErrors.BuildResolutionErrorReport());
            }
        }

        public void ShowHelp()
        {
            LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture, "MethodUI.ShowHelp()");
            mMethodView.ShowHelp();
        }

        public bool ValidateMethodSettings()
        {
            LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture, "MethodUI.ValidateMethodSettings()");
            // Validity is decided entirely by the view.
            return mMethodView.IsValid();
        }

        #endregion

        #region IRCUIMethodBaseEvents Members

        /// <summary>
        /// The accessors ignore subscribers, so the host may attach handlers, but nothing is ever
        /// delivered through this event.
        /// </summary>
        public event DriverRequestEventHandler DriverRequest
        {
            add { }
            remove { }
        }

        #endregion

        #region IMethodIFHelper Members

        public event LogEntryEventHandler LogEntry;

        /// <summary>
        /// The message is a composite format string that is filled from arguments using the current
        /// culture. The same text is passed as both event arguments. When nobody is subscribed, no
        /// formatting happens.
        /// </summary>
        protected void DoLogEntry(string message, params object[] arguments)
        {
            LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture, "MethodUI.DoLogEntry()");
            
            // Copying the delegate first keeps a concurrent unsubscribe from nulling it between
            // the check and the call.
            var handler = LogEntry;
            if (handler != null)
            {
                string messageToLog = string.Format(CultureInfo.CurrentCulture, message, arguments);
                handler(messageToLog, messageToLog);
            }
        }

        /// <summary>
        /// Trace numbers sent through this event are 1-based.
        /// </summary>
        public event UpdateExpectedTraceEventHandler UpdateExpectedTrace;

        protected void DoUpdateExpectedTrace(int traceNumber, double[] time, double[] data)
        {
            LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture, "MethodUI.DoUpdateExpectedTrace()");
            
            var handler = UpdateExpectedTrace;
            if (handler != null)
                handler(traceNumber, time, data);
        }

        #endregion

        #region Expected traces

        /// <summary>
        /// Each of the four handlers maps a 0-based adapter index to the 1-based trace number; for
        /// example, the adapter at index 0 reports trace 1.
        /// </summary>
        private void Trace1_RampedProgramChanged(object sender, EventArgs e)
        {
            double[] time = null;
            double[] data = null;

            GetTraceData(0, out time, out data);
            DoUpdateExpectedTrace(1, time, data);
        }
        
        private void Trace2_RampedProgramChanged(object sender, EventArgs e)
        {
            double[] time = null;
            double[] data = null;

            GetTraceData(1, out time, out data);
            DoUpdateExpectedTrace(2, time, data);
        }
        
        private void Trace3_RampedProgramChanged(object sender, EventArgs e)
        {
            double[] time = null;
            double[] data = null;

            GetTraceData(2, out time, out data);
            DoUpdateExpectedTrace(3, time, data);
        }
        
        private void Trace4_RampedProgramChanged(object sender, EventArgs e)
        {
	        double[] time = null;
	        double[] data = null;

	        GetTraceData(3, out time, out data);
	        DoUpdateExpectedTrace(4, time, data);
        }

        /// <summary>
        /// Reads the adapter's seconds-based times and returns them in minutes, so 90 s becomes
        /// 1.5; data passes through unchanged. When the adapter returns null times, time stays
        /// null.
        /// </summary>
        private void GetTraceData(
            int traceNumber,
            out double[] time,
            out double[] data)
        {
            time = null;
            data = null;

            double[] timeInSeconds;
            mProgramToExpectedTraces[traceNumber].GetExpectedTraceData(out timeInSeconds, out data);

            // Convert timeInSeconds to timeInMinutes
            if (timeInSeconds != null)
            {
                time = new double[timeInSeconds.Length];

                for (int i = 0; i < timeInSeconds.Length; i++)
                {
                    time[i] = timeInSeconds[i] / 60.0;
                }
            }
        }

        private void RegisterRampedTimeEvents()
        {
            // Read from the configuration that was just deserialized. A count of zero gives an
            // empty array and no subscriptions.
            int moduleCount = mConfiguration.NumberOfModulesInstalled.Value;

            mProgramToExpectedTraces = new RCRampedProgramToExpectedTrace[moduleCount];
            for (int i = 0; i < moduleCount; i++)
            {
                // Indexing ModuleParameters by i relies on mMethod already having been adapted to
                // this module count by ConfigurationChanged, just before this call.
                mProgramToExpectedTraces[i] = new RCRampedProgramToExpectedTrace(mMethod.ModuleParameters[i].ColumnTemperatureProgramDataPresenter);
            }

            // There are only four fixed handlers. A fifth or later module still gets an adapter,
            // but it never raises expected-trace updates.
            if (moduleCount > 0)
                mProgramToExpectedTraces[0].RampedProgramChanged += new EventHandler(Trace1_RampedProgramChanged);

            if (moduleCount > 1)
                mProgramToExpectedTraces[1].RampedProgramChanged += new EventHandler(Trace2_RampedProgramChanged);

            if (moduleCount > 2)
                mProgramToExpectedTraces[2].RampedProgramChanged += new EventHandler(Trace3_RampedProgramChanged);

            if (moduleCount > 3)
                mProgramToExpectedTraces[3].RampedProgramChanged += new EventHandler(Trace4_RampedProgramChanged);
        }

        #endregion

        #region IMethodIFHelperNoteFormat Members

        /// <summary>
        /// Like DriverRequest, these three events discard their subscribers and are never raised.
        /// </summary>
        public event DirtyEventHandler DirtyEvent
        {
            add { }
            remove { }
        }

        public event DirectControlEventHandler DirectControl
        {
            add { }
            remove { }
        }

        public event RequestResponseEventHandler RequestResponse
        {
            add { }
            remove { }
        }

        #endregion

        #region IRCUIMethodModifyState Members

        public bool IsDirty()
        {
            LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture, "MethodUI.IsDirty()");
            // Always reports the method as clean, so the host never sees unsaved edits from this
            // control.
            return false;
        }

        public void SetReadOnlyMode(bool readOnly)
        {
            LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture, "MethodUI.SetReadOnlyMode({0})", readOnly);
            // The view takes an edit-allowed flag, so the value is inverted: readOnly true
            // disables editing.
            mMethodView.SetEditionAllowed(!readOnly);
        }

        #endregion

        #region IRCUIMethodResolution

        /// <summary>
        /// Puts the view into resolution mode: it shows the incompatibility error, loads the XML
        /// whether or not that succeeds, and lists an introduction followed by any error report.
        /// Unlike SetMethodSettings, it neither notifies the presenter nor touches the back-flush
        /// link.
        /// </summary>
        public void ResolveMethod(string xmlMethodSettings)
        {
            LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture, "MethodUI.ResolveMethod()");

            mMethodView.MethodResolutionTextVisible = true;
            mMethodView.SetErrorText(Resource.Resources.CurrentMethodNotCompatibleWithCurrentConfiguration);

            // Method resolution strings
            var methodResolution = new System.Collections.Generic.List<string>();
            methodResolution.Add(Resource.Resources.MethodResolutionInformation);

            DeserializationErrorCollection deserializationErrors;
            mMethod.Deserialize(xmlMethodSettings, out deserializationErrors);
            
            // The check uses the error count, not Deserialize's return value, so the report is
            // added whenever any error was collected.
            if (deserializationErrors.Count > 0)
                methodResolution.Add(deserializationErrors.BuildResolutionErrorReport());

            mMethodView.SetMethodResolutionText(new System.Collections.ObjectModel.Collection<string>(methodResolution));
        }

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            // components is created in InitializeComponent, which runs before the presenter
            // exists. On a fully constructed control both are therefore disposed together when
            // disposing is true.
            if (disposing && components != null)
            {
                mMethodPresenter.Dispose();
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }

        #endregion
    }
}
