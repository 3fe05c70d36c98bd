/*
 * Hosts a status view inside a user control and feeds it device data that arrives as XML. The
 * constructor builds one ConfigurationParameters object and passes it to both the StatusParameters
 * and the StatusPresenter, and the presenter also gets the view, so all of them share that state.
 * Configuration XML is deserialized into the configuration and then announced to the parameters
 * and the presenter. Status XML is deserialized into the parameters and then announced to the
 * presenter. Deserialization failures are reported only through the LogEntry event.
 */
using Nortadex.Drivers.FusionGC.BusinessObjects;
using Nortadex.Drivers.FusionGC.Logs;
using Nortadex.Drivers.FusionGC.Presenters;
using Nortadex.Drivers.FusionGC.Resource;
using Nortadex.Drivers.FusionGC.Utilities;
using Nortadex.Drivers.FusionGC.Views.Status;
using Persistent.Drivers.Parameters;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Agilent.RapidControl;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UI.StatusInterfaces;

namespace Nortadex.Drivers.FusionGC.RC.Net.Status
{
    public class StatusUI : UserControl, IRCUIStatusBase, IRCUIStatusBaseEvents, IRCIFBase
    {
        private StatusParameters mStatusParameters;
        private IStatusView mStatusView;
        private StatusPresenter mStatusPresenter;
        private UserControl mStatusViewAsUserControl;
        private ConfigurationParameters mConfiguration;
        private IContainer components;

        public StatusUI() : this(new StatusView())
        {
        }

        public StatusUI(IStatusView statusView)
        {
            LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture, "StatusUI.StatusUI()");

            InitializeComponent();

            mConfiguration = new ConfigurationParameters();
            mStatusParameters = new StatusParameters(mConfiguration);
            mStatusView = statusView;
            // The view must derive from UserControl: otherwise this cast yields null and reading
            // its size below throws NullReferenceException.
            mStatusViewAsUserControl = mStatusView as UserControl;

            // The host starts at the view's own size, and docking with Fill then keeps the view
            // matching the host when it is resized.
            ClientSize = new Size(mStatusViewAsUserControl.Width, mStatusViewAsUserControl.Height);

            Controls.Add(mStatusViewAsUserControl);
            mStatusViewAsUserControl.Dock = DockStyle.Fill;

            mStatusPresenter = new StatusPresenter(mConfiguration, mStatusParameters, mStatusView);
        }

        public void SetConfigSettings(string xmlConfigSettings)
        {
            LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture, "StatusUI.SetConfigSettings()");

            DeserializationErrorCollection errors;

            // On success the parameters are notified before the presenter. On failure neither is
            // told, and the errors are written to the log.
            if (mConfiguration.Deserialize(xmlConfigSettings, out errors))
            {
                mStatusParameters.ConfigurationChanged();
                mStatusPresenter.ConfigurationChanged();
            }
            else
            {
                DoLogEntry(Resources.FailedToApplyConfigurationSettings, errors);
            }
        }

        public void SetDeviceStatus(string xmlStatus)
        {
            LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture, "StatusUI.SetDeviceStatus()");

            DeserializationErrorCollection errors;

            // A status that fails to deserialize ends the call early, so the presenter is not
            // refreshed with it.
            if (!mStatusParameters.Deserialize(xmlStatus, out errors))
            {
                DoLogEntry(Resources.FailedToApplyStatusSettings, errors.BuildResolutionErrorReport());
                return;
            }

            mStatusPresenter.StatusChanged();
        }

        public void ShowHelp()
        {
            LogTraces.RCnetApi.Trace(CultureInfo.CurrentCulture, "StatusUI.ShowHelp()");
            mStatusView.ShowHelp();
        }


        #region IRapidControlIFStatusBase

        /// <summary>
        /// Handlers added here are discarded, so this control never raises a driver request.
        /// </summary>
        public event DriverRequestEventHandler DriverRequest
        {
            add { }
            remove { }
        }

        public event LogEntryEventHandler LogEntry;

        /// <summary>
        /// Formats the message with the current culture and passes the same text as both event
        /// arguments. With no subscribers, nothing is formatted or raised.
        /// </summary>
        protected void DoLogEntry(string message, params object[] arguments)
        {
            LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture, "StatusUI.DoLogEntry()");

            if (LogEntry != null)
            {
                string actualMessage = string.Format(CultureInfo.CurrentCulture, message, arguments);

                LogEntry(actualMessage, actualMessage);
            }
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; child controls, including the hosted
            // view, are disposed by the base UserControl.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}
