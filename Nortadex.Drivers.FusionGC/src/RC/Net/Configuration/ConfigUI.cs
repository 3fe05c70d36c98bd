/*
 * Hosts the editable configuration view for the RapidControl host. The constructor docks the
 * supplied view inside this control and binds it, together with one ConfigurationParameters
 * instance, to a ConfigurationPresenter. Settings come in through SetConfigSettings, which
 * deserializes into that shared instance and then hands the XML to the presenter. They go out
 * through GetConfigSettings, which serializes the same instance. Driver requests from the view are
 * forwarded as RequestResponse events, and the host's answers return to the view through
 * ReturnedRequestResponse. Validation and help are delegated to the view, and the DriverRequest
 * and DirectControl subscriptions are discarded.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using Agilent.RapidControl.UI.ConfigInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;

using Nortadex.Drivers.FusionGC.BusinessObjects;
using Nortadex.Drivers.FusionGC.Logs;
using Nortadex.Drivers.FusionGC.Presenters;
using Nortadex.Drivers.FusionGC.Resource;
using Nortadex.Drivers.FusionGC.Views.Configuration;

using Persistent.Drivers.Libraries.RCnet;
using Persistent.Drivers.Parameters;

namespace Nortadex.Drivers.FusionGC.RC.Net.Configuration
{
    public partial class ConfigUI : UserControl, IRCUIConfigControl, IRCUIConfigControlEvents
    {
        /// <summary>
        /// Shared with the presenter from construction on. GetConfigSettings serializes it and
        /// SetConfigSettings refills it.
        /// </summary>
        ConfigurationParameters mConfiguration;
        IConfigurationView mConfigurationView;
        ConfigurationPresenter mConfigurationPresenter;
        /// <summary>
        /// The view cast to UserControl for layout. The view passed in must be a UserControl;
        /// otherwise this is null and reading its size in the constructor throws.
        /// </summary>
        UserControl mConfigurationViewAsControl;
        LogEntryEventHandler mLogEntry;
        RequestResponseEventHandler mRequestResponse;

        /// <summary>
        /// The parameterless constructor builds the concrete ConfigurationView.
        /// </summary>
        public ConfigUI() : this(new ConfigurationView())
        { 
        }

        public ConfigUI(IConfigurationView configurationView)
        {
            LogTraces.RCnetApi.Trace("ConfigUI.ConfigUI()");

            InitializeComponent();

            mConfiguration = new ConfigurationParameters();
            mConfigurationView = configurationView;
            mConfigurationViewAsControl = mConfigurationView as UserControl;

            // Sizes this control to the view's own size before adding and docking it. Fill then
            // keeps the view stretched to this control's client area.
            ClientSize = new Size(mConfigurationViewAsControl.Width, mConfigurationViewAsControl.Height);
            Controls.Add(mConfigurationViewAsControl);

            mConfigurationViewAsControl.Dock = DockStyle.Fill;

            // The presenter is created only after the view is placed, and it receives the same
            // mConfiguration instance this control serializes.
            mConfigurationPresenter = new ConfigurationPresenter(mConfiguration, mConfigurationView);
            mConfigurationView.DriverRequest += mConfigurationView_DriverRequest;
        }

        /// <summary>
        /// Relays the view's XML request to the host through RequestResponse. With no subscriber,
        /// the request is dropped.
        /// </summary>
        void mConfigurationView_DriverRequest(object sender, DriverRequestEventArgs e)
        {
            if (this.mRequestResponse != null)
            {
                mRequestResponse(e.XmlRequest);
            }
        }

        #region IRCUIConfigControl Members

        public void GetConfigSettings(out string xmlConfigSettings)
        {
            LogTraces.RCnetApi.Trace("ConfigUI.GetConfigSettings()");

            // Serializes the instance shared with the presenter.
            xmlConfigSettings = mConfiguration.Serialize();
        }

        public void GetConnectionInfo(out IRCConnectionInfo connectionInfo)
        {
            LogTraces.RCnetApi.Trace("ConfigUI.GetConnectionInfo()");

            connectionInfo = Helper.GetConnectionInfo(mConfiguration);
        }

        public void SetConfigSettings(string xmlConfigSettings)
        {
            LogTraces.RCnetApi.Trace("ConfigUI.SetConfigSettings()");

            DeserializationErrorCollection deserializationErrors = null;
            // Only XML that parses successfully reaches the presenter. On failure a log entry is
            // raised and the presenter is not notified.
            if (!mConfiguration.Deserialize(xmlConfigSettings, out deserializationErrors))
            {
                DoLogEntry(Nortadex.Drivers.FusionGC.Resource.Resources.FailedToApplyConfigurationSettings, deserializationErrors.BuildResolutionErrorReport());
            }
            else
            {
                mConfigurationPresenter.ConfigurationRetrieved(xmlConfigSettings);
            }
        }

        /// <summary>
        /// Only traces the call; the connection info is not stored.
        /// </summary>
        public void SetConnectionInfo(IRCConnectionInfo connectionInfo)
        {
            LogTraces.RCnetApi.Trace("ConfigUI.SetConnectionInfo()");
        }

        public void ShowHelp()
        {
            LogTraces.RCnetApi.Trace("ConfigUI.ShowHelp()");

            mConfigurationView.ShowHelp();
        }

        /// <summary>
        /// Validity is decided entirely by the view.
        /// </summary>
        public bool ValidateConfigSettings()
        {
            LogTraces.RCnetApi.Trace("ConfigUI.ValidateConfigSettings()");

            return mConfigurationView.IsValid();
        }
        #endregion

        #region IRCUIConfigControlEvents Members
        /// <summary>
        /// Empty accessors accept subscriptions but drop them, so this event never reaches a
        /// handler.
        /// </summary>
        public event DriverRequestEventHandler DriverRequest
        {
            add { }
            remove { }
        }

        /// <summary>
        /// Same retrying compare-and-swap subscription as in ConfigIF. The swap succeeds only if
        /// mLogEntry is unchanged since it was read; otherwise the loop retries with the newer
        /// delegate.
        /// </summary>
        public event LogEntryEventHandler LogEntry
        {
            add
            {
                LogEntryEventHandler current = this.mLogEntry;
                LogEntryEventHandler handler;
                do
                {
                    handler = current;
                    LogEntryEventHandler value2 = (LogEntryEventHandler)System.Delegate.Combine(handler, value);
                    current = System.Threading.Interlocked.CompareExchange<LogEntryEventHandler>(ref this.mLogEntry, value2, handler);
                }
                while (current != handler);
            }
            remove
            {
                LogEntryEventHandler current = this.mLogEntry;
                LogEntryEventHandler handler;
                do
                {
                    handler = current;
                    LogEntryEventHandler value2 = (LogEntryEventHandler)System.Delegate.Remove(handler, value);
                    current = System.Threading.Interlocked.CompareExchange<LogEntryEventHandler>(ref this.mLogEntry, value2, handler);
                }
                while (current != handler);
            }
        }

        /// <summary>
        /// Completes the round trip started in mConfigurationView_DriverRequest by passing the
        /// host's answer back to the view.
        /// </summary>
        public void ReturnedRequestResponse(string xmlResponse)
        {
            LogTraces.RCnetApi.Trace("ConfigUI.ReturnedRequestResponse()");

            mConfigurationView.DriverRequestResponse(xmlResponse);
        }

        /// <summary>
        /// Empty accessors, so subscribers to this event are dropped.
        /// </summary>
        public event DirectControlEventHandler DirectControl
        {
            add { }
            remove { }
        }

        /// <summary>
        /// Subscribers here receive the view's driver requests. Subscribing and unsubscribing use
        /// the same compare-and-swap loop as LogEntry.
        /// </summary>
        public event RequestResponseEventHandler RequestResponse
        {
            add
            {
                RequestResponseEventHandler current = this.mRequestResponse;
                RequestResponseEventHandler handler;
                do
                {
                    handler = current;
                    RequestResponseEventHandler value2 = (RequestResponseEventHandler)System.Delegate.Combine(handler, value);
                    current = System.Threading.Interlocked.CompareExchange<RequestResponseEventHandler>(ref this.mRequestResponse, value2, handler);
                }
                while (current != handler);
            }
            remove
            {
                RequestResponseEventHandler current = this.mRequestResponse;
                RequestResponseEventHandler handler;
                do
                {
                    handler = current;
                    RequestResponseEventHandler value2 = (RequestResponseEventHandler)System.Delegate.Remove(handler, value);
                    current = System.Threading.Interlocked.CompareExchange<RequestResponseEventHandler>(ref this.mRequestResponse, value2, handler);
                }
                while (current != handler);
            }
        }
        #endregion

        /// <summary>
        /// Formats with the current culture and sends the same text as both handler arguments. It
        /// does nothing when LogEntry has no subscriber.
        /// </summary>
        protected void DoLogEntry(string message, params object[] arguments)
        {
            LogTraces.RCnetApi.Trace("ConfigUI.DoLogEntry()");

            if (mLogEntry != null)
            {
                var formatted = string.Format(CultureInfo.CurrentCulture, message, arguments);
                mLogEntry(formatted, formatted);
            }
        }
    }
}
