/*
 * Exposes the driver's configuration to the RapidControl host. It holds one
 * ConfigurationParameters instance that SetConfigSettings fills from XML, and the text, XML,
 * connection and trace queries all read from that instance. Default settings and audit trails
 * instead build or parse separate new instances. Trace counts and names come from the installed
 * module count and module names in the held configuration, so they reflect the last settings
 * applied. XML parse failures are reported through the LogEntry event, which is raised only when a
 * host has subscribed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

using Agilent.RapidControl.ConfigInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;

using Nortadex.Drivers.FusionGC.BusinessObjects;
using Nortadex.Drivers.FusionGC.Logs;
using Nortadex.Drivers.FusionGC.Presenters;

using Persistent.Drivers.Libraries.RCnet;
using Persistent.Drivers.Parameters;

namespace Nortadex.Drivers.FusionGC.RC.Net.Configuration
{
    public class ConfigIF : IRCConfigIFFormatConfigSettings, IRCConfigIFFormatConfigSettingsXML, IRCConfigIFConfigAuditTrail, IRCConfigIFConfigAuditTrailXML, IRCConfigIFExpectedTrace, IRCConfigIFChromTrace, IRCConfigIFAuxTrace
    {
        /// <summary>
        /// Current configuration. It starts as the defaults built by the constructor and is updated
        /// in place by SetConfigSettings.
        /// </summary>
        private ConfigurationParameters mConfiguration;
        /// <summary>
        /// Backing delegate for DriverRequest. It stays null until a handler subscribes, which
        /// DoDriverRequest checks before invoking it.
        /// </summary>
        private Agilent.RapidControl.Types.DriverRequestEventHandler mDriverRequest;
        /// <summary>
        /// Backing delegate for LogEntry. It stays null until a handler subscribes, which
        /// DoLogEntry checks before formatting anything.
        /// </summary>
        private Agilent.RapidControl.Types.LogEntryEventHandler mLogEntry;
        
        public ConfigIF()
        {
            LogTraces.RCnetApi.Trace("ConfigIF.ConfigIF()");

            // Aligns the UI culture with the formatting culture on the constructing thread, so
            // resource strings such as trace titles are looked up in the same culture that numbers
            // are formatted in on that thread.
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;

            mConfiguration = new ConfigurationParameters();
        }
        
        #region IRCConfigIF Members

        public void GetConfigOptions(out Agilent.RapidControl.DataInterfaces.IRCConfigOptions configOptions)
        {
            LogTraces.RCnetApi.Trace("ConfigIF.GetConfigOptions()");

            // Fixed capabilities. Only download-tab and upload-method support are turned on, the
            // module ID and storage name share one constant, and the labels, firmware and serial
            // number stay empty.
            configOptions = new RCConfigOptionsHelper()
            {
                ASTrayLabel = string.Empty,
                EnableBaselineCheck = false,
                EnablePDA = false,
                EnableSEC = false,
                EnableSystemCheck = false,
                EnableSystemSuitability = false,
                FirmwareRevision = string.Empty,
                HideExpectedTraceGraph = false,
                ModuleID = "NORTADEXMicroGCFusion",
                SampleIdentification = false,
                SerialNumber = string.Empty,
                TabLabel = Nortadex.Drivers.FusionGC.Resource.GenericResources.MethodTabLabel,
                UniqueStorageName = "NORTADEXMicroGCFusion",
                WantDownloadTabSupport = true,
                WantFractionCollection = false,                                // Multi grading/fraction
                WantPrePostSequencePhases = false,                      // Wait sequence phase
                WantUploadMethodSupport = true
            };
        }
        
        public void GetConnectionInfo(out IRCConnectionInfo connectionInfo)
        {
            LogTraces.RCnetApi.Trace("ConfigIF.GetConnectionInfo()");

            // Connection details are derived from the held configuration, so they reflect whatever
            // SetConfigSettings last applied.
            connectionInfo = Helper.GetConnectionInfo(mConfiguration);
        }

        public void GetDefaultConfigSettings(out string xmlConfigSettings)
        {
            LogTraces.RCnetApi.Trace("ConfigIF.GetDefaultConfigSettings()");

            // A fresh instance is serialized, so the result is always the defaults, whatever
            // SetConfigSettings has applied to mConfiguration.
            var defaultConfiguration = new ConfigurationParameters();
            xmlConfigSettings = defaultConfiguration.Serialize();
        }

        public void GetKeySlots(out int[] slots)
        {
            LogTraces.RCnetApi.Trace("ConfigIF.GetKeySlots()");

            // Exactly one key slot, numbered 0.
            slots = new int[1] { 0 };
        }

        public void SetConfigSettings(string xmlConfigSettings)
        {
            LogTraces.RCnetApi.Trace("ConfigIF.SetConfigSettings()");

            DeserializationErrorCollection deserializationErrors = null;
            // On failure the method raises a log entry and returns normally without throwing. No
            // rollback of mConfiguration is done here.
            if (!mConfiguration.Deserialize(xmlConfigSettings, out deserializationErrors))
            {
                DoLogEntry(Nortadex.Drivers.FusionGC.Resource.Resources.FailedToApplyConfigurationSettings, deserializationErrors.BuildResolutionErrorReport());
            }
        }

        /// <summary>
        /// Fired when the configuration needs to send a request
        /// back to the driver
        /// </summary>
        public event DriverRequestEventHandler DriverRequest
        {
            // Lock-free subscribe. It reads the current delegate, builds the combined one, and
            // swaps it in only if the field still holds what was read. If another thread changed
            // the field meanwhile, CompareExchange returns the newer value and the loop retries
            // with it, so a concurrent subscription is not lost.
            add
            {
                DriverRequestEventHandler current = this.mDriverRequest;
                DriverRequestEventHandler handler;
                do
                {
                    handler = current;
                    DriverRequestEventHandler value2 = (DriverRequestEventHandler)System.Delegate.Combine(handler, value);
                    current = System.Threading.Interlocked.CompareExchange<DriverRequestEventHandler>(ref this.mDriverRequest, value2, handler);
                }
                while (current != handler);
            }
            // Same compare-and-swap loop as add, but using Delegate.Remove. Removing a handler
            // that isn't subscribed returns the same delegate, so the swap succeeds unchanged and
            // the loop exits after one pass.
            remove
            {
                DriverRequestEventHandler current = this.mDriverRequest;
                DriverRequestEventHandler handler;
                do
                {
                    handler = current;
                    DriverRequestEventHandler value2 = (DriverRequestEventHandler)System.Delegate.Remove(handler, value);
                    current = System.Threading.Interlocked.CompareExchange<DriverRequestEventHandler>(ref this.mDriverRequest, value2, handler);
                }
                while (current != handler);
            }
        }

        /// <summary>
        /// Fired when the configuration needs to put an entry on
        /// the error AuditTrail
        /// </summary>
        public event LogEntryEventHandler LogEntry
        {
            // Same retrying compare-and-swap subscription as DriverRequest, applied to mLogEntry.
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
            // Same retrying compare-and-swap removal as DriverRequest, applied to mLogEntry.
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

        #endregion
        
        #region IRCConfigIFFormatConfigSettings Members

        public string FormatConfigSettings()
        {
            LogTraces.RCnetApi.Trace("ConfigIF.FormatConfigSettings()");

            // Plain-text rendering of the currently held settings.
            return mConfiguration.PrintAsTxt();
        }
        
        #endregion
        
        #region IRCConfigIFFormatConfigSettingsXML Members

        public string FormatConfigSettingsXML()
        {
            LogTraces.RCnetApi.Trace("ConfigIF.FormatConfigSettingsXML()");

            // XML rendering of the currently held settings.
            return mConfiguration.PrintAsXml();
        }
        
        #endregion
        
        #region IRCConfigIFConfigAuditTrail Members
        public string GetConfigAuditTrail(string oldSettings, string newSettings)
        {
            LogTraces.RCnetApi.Trace("ConfigIF.GetConfigAuditTrail()");

            // Each side is parsed into its own new instance, and a failed parse logs an entry and
            // yields null. If either side fails, the method returns an empty string rather than a
            // partial trail, and two bad inputs produce two log entries.
            var oldConfiguration = GetNewConfigurationParametersFromXml(oldSettings);
            var newConfiguration = GetNewConfigurationParametersFromXml(newSettings);
            if (oldConfiguration != null && newConfiguration != null)
            {
                // The trail is produced by calling on the held instance with the two parsed
                // instances passed as old and new.
                return mConfiguration.PrintAuditTrailAsTxt<ConfigurationParameters>(oldConfiguration, newConfiguration);
            }
            return string.Empty;
        }
        #endregion

        #region IRCConfigIFConfigAuditTrailXML Members
        public string GetConfigAuditTrailXML(string xmlOldSettings, string xmlNewSettings)
        {
            LogTraces.RCnetApi.Trace("ConfigIF.GetConfigAuditTrailXML()");

            // Same rule as GetConfigAuditTrail: both sides must parse or the result is empty. Here
            // the trail is rendered as XML.
            var oldConfiguration = GetNewConfigurationParametersFromXml(xmlOldSettings);
            var newConfiguration = GetNewConfigurationParametersFromXml(xmlNewSettings);
            if (oldConfiguration != null && newConfiguration != null)
            {
                return mConfiguration.PrintAuditTrailAsXml<ConfigurationParameters> (oldConfiguration, newConfiguration);
            }
            return string.Empty;
        }
        #endregion

        #region IRCConfigIFExpectedTrace Members
        public void GetExpectedTraceInfo(int traceNumber, out Agilent.RapidControl.DataInterfaces.IRCExpectedTraceInfo traceConfig)
        {
            LogTraces.RCnetApi.Trace("ConfigIF.GetExpectedTraceInfo() - Trace number : " + traceNumber.ToString());
            
            // Trace numbers start at 1 while module names are indexed from 0, hence traceNumber -
            // 1. For example, trace 1 is named from module name entry 0 as "Module <name> -
            // <column temperature>". The Y axis is in degrees Celsius with multiplier 1.
            traceConfig = new RCExpectedTraceInfo()
            {
                DetectorName = Nortadex.Drivers.FusionGC.Resource.Resources.ColumnTemperature,
                TraceName = Nortadex.Drivers.FusionGC.Resource.Resources.Module + " " + mConfiguration.ModuleConfiguration.InstrumentModuleName.ValueToString(traceNumber - 1, System.Globalization.CultureInfo.InvariantCulture) + " - " + Nortadex.Drivers.FusionGC.Resource.Resources.ColumnTemperature,
                YAxisMult = 1d,
                YAxisTitle = Nortadex.Drivers.FusionGC.Resource.Resources.DegreeCelcius
            };
        }

        /// <summary>
        /// One expected trace per installed module. Because GetExpectedTraceInfo subtracts 1, trace
        /// numbers from 1 up to this count map to module name indexes from 0 upward.
        /// </summary>
        public int GetTotalNumberOfExpectedTraces()
        {
            return mConfiguration.NumberOfModulesInstalled.Value;
        }
        #endregion

        #region IRCConfigIFChromTrace Members
        public void GetChromTraceInfo(int traceNumber, out Agilent.RapidControl.DataInterfaces.IRCChromTraceInfo traceConfig)
        {
            LogTraces.RCnetApi.Trace("ConfigIF.GetChromTraceInfo() - Trace number : " + traceNumber.ToString());
            
            // Named like the expected trace for the same number but without the temperature
            // suffix, using module name index traceNumber - 1. The multiplier is 1 and the units
            // are microvolts.
            traceConfig = new RCChromTraceInfo(Nortadex.Drivers.FusionGC.Resource.Resources.Module + " " + mConfiguration.ModuleConfiguration.InstrumentModuleName.ValueToString(traceNumber - 1, System.Globalization.CultureInfo.InvariantCulture), 1d, Nortadex.Drivers.FusionGC.Resource.Resources.Microvolt);
        }

        /// <summary>
        /// One chromatogram trace per installed module, the same count as the expected traces.
        /// </summary>
        public int GetTotalNumberOfChromTraces()
        {
            return mConfiguration.NumberOfModulesInstalled.Value;
        }
        #endregion

        #region IRCConfigIFAuxTrace Members
        public void GetAuxTraceInfo(int traceNumber, out Agilent.RapidControl.DataInterfaces.IRCAuxTraceInfo traceConfig)
        {
            // Name, axis title and total count of auxiliary traces all come from AuxTraces using
            // the held configuration. The multiplier is fixed at 1.
            var name = AuxTraces.GetAuxTraceName(traceNumber, mConfiguration);
            var auxTraceMult = 1d;
            var yAxisTitle = AuxTraces.GetAuxTraceAxisTitle(traceNumber, mConfiguration);

            traceConfig = new AuxTraceInfo(traceNumber, name, auxTraceMult, yAxisTitle);
        }

        public int GetTotalNumberOfAuxTraces()
        {
            return AuxTraces.GetTotalNumberOfAuxTraces(mConfiguration);
        }
        #endregion

        /// <summary>
        /// Raises DriverRequest when a handler is subscribed. The list is passed to handlers by
        /// ref, so a handler may replace it, but the replacement stays local to this method and is
        /// not returned to its caller.
        /// </summary>
        protected void DoDriverRequest(string[] identifiers, IRCDriverRequest[] driverRequestList)
        {
            LogTraces.RCnetApi.Trace("ConfigIF.DoDriverRequest()");

            if (mDriverRequest != null)
            {
                mDriverRequest(identifiers, ref driverRequestList);
            }
        }

        /// <summary>
        /// Formats the message with its arguments using the current culture and passes the same
        /// text as both handler arguments. With no subscriber nothing is formatted, so a malformed
        /// format string only throws when a handler is listening.
        /// </summary>
        protected void DoLogEntry(string message, params object[] arguments)
        {
            LogTraces.RCnetApi.Trace("ConfigIF.DoLogEntry()");

            if (mLogEntry != null)
            {
                var formatted = string.Format(CultureInfo.CurrentCulture, message, arguments);
                mLogEntry(formatted,formatted);
            }
        }

        /// <summary>
        /// Parses XML into a new, independent instance. When deserialization fails it logs the
        /// resolution report and returns null, and this method does not touch mConfiguration either
        /// way.
        /// </summary>
        private ConfigurationParameters GetNewConfigurationParametersFromXml (string xml)
        {
            var returnConfiguration = new ConfigurationParameters();
            DeserializationErrorCollection deserializationErrors;
            if (!returnConfiguration.Deserialize(xml, out deserializationErrors))
            {
                DoLogEntry(Nortadex.Drivers.FusionGC.Resource.Resources.FailedToApplyConfigurationSettings, deserializationErrors.BuildResolutionErrorReport());
                return null;
            }

            return returnConfiguration;
        }
    }
}
