/*
 * Serves the process side of the driver for Rapid Control. It holds one ConfigurationParameters
 * and one MethodParameters built on it, loads host XML into them, and answers queries about the
 * method. Default settings, audit trails and consistency checks each build a fresh
 * MethodParameters on the same configuration, leaving mMethod untouched. Trace queries take
 * 1-based trace numbers and read module parameters at traceNumber - 1. Expected-trace times and
 * scales are converted from seconds to minutes, and deserialization failures are reported through
 * LogEntry rather than thrown.
 */
using System;
using System.Collections.ObjectModel;           // Collection
using System.Diagnostics.CodeAnalysis;          // CodeAnalysis
using System.Globalization;                     // CultureInfo
using System.Threading;                         // Thread

using Agilent.RapidControl.DataInterfaces;      // IRCChromTraceRunInfo, IRCChromTraceRunInfoSignalAssociation
using Agilent.RapidControl.ProcessInterfaces;   // EConsistentMethod
using Agilent.RapidControl.Types;               // DriverRequestEventHandler, EChromTraceScaleType

using Nortadex.Drivers.FusionGC.BusinessObjects;
using Nortadex.Drivers.FusionGC.Logs;
using Nortadex.Drivers.FusionGC.Resource;

using Persistent.Drivers.Libraries.RCnet;
using Persistent.Drivers.Parameters;
using Persistent.Drivers.Utilities.Units;

namespace Nortadex.Drivers.FusionGC.RC.Net.Method
{
    public class ProcessIF : Agilent.RapidControl.ProcessInterfaces.IRCProcessDeviceGroupRuntime,
        IRCProcessIFFormatMethodSettings,
        IRCProcessIFFormatMethodSettingsXML,
        IRCProcessIFMethodSettingsAuditTrail,
        IRCProcessIFMethodSettingsAuditTrailXML,
        IRCProcessIFExpectedTrace,
        IRCProcessIFChromTrace,
        IRCProcessIFAuxTrace,
        IRCProcessIFMethodResolution,
        IRCProcessIFMethod,
        IRCProcessIFBase,
        IRCProcessIFBaseEvents,
        Agilent.RapidControl.IRCIFBase
    {
        /// <summary>
        /// Shared by mMethod and by every temporary MethodParameters created here.
        /// SetConfigSettings calls Deserialize on this instance and never replaces it.
        /// </summary>
        private ConfigurationParameters mConfiguration;
        private MethodParameters mMethod;

        #region Constructors

        public ProcessIF()
        {
            LogTraces.RCnetApi.Trace("ProcessIF.ProcessIF()");

            // Due to a limitation in the Rapid Control framework, it is necessary for
            // this process instance to explicitly set its CurrentUICulture to the
            // same value as the CurrentCulture. Otherwise, this worker process will
            // always have a CurrentUICulture of 'en-US' English - United States.
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;

            mConfiguration = new ConfigurationParameters();
            mMethod = new MethodParameters(mConfiguration);
        }

        #endregion

        #region IRCProcessIFMethodBase Members

        public void GetDefaultMethodSettings(out string xmlMethodSettings)
        {
            LogTraces.RCnetApi.Trace("ProcessIF.GetDefaultMethodSettings()");
            // A new instance on the current configuration yields default settings without
            // disturbing the loaded method in mMethod.
            var defaultMethod = new MethodParameters(mConfiguration);
            xmlMethodSettings = defaultMethod.Serialize();
        }

        public void GetMethodSettings(out string xmlMethodSettings)
        {
            LogTraces.RCnetApi.Trace("ProcessIF.GetMethodSettings()");
            xmlMethodSettings = mMethod.Serialize();
        }

        public void SetMethodSettings(string xmlMethodSettings)
        {
            LogTraces.RCnetApi.Trace("ProcessIF.SetMethodSettings()");
            DeserializationErrorCollection deserializationErrors;

            // The caller gets no failure signal; the error report goes only to LogEntry
            // subscribers.
            if (!mMethod.Deserialize(xmlMethodSettings, out deserializationErrors))
            {
                DoLogEntry(Resources.FailedToApplyMethodSettings, deserializationErrors.BuildResolutionErrorReport());
            }
        }

        public bool ValidateEntireMethod()
        {
            LogTraces.RCnetApi.Trace("ProcessIF.ValidateEntireMethod()");
            // Every method is accepted; no checks are made here.
            return true;
        }

        public double GetDeviceMaximumRunTime()
        {
            LogTraces.RCnetApi.Trace("ProcessIF.GetDeviceMaximumRunTime()");

            return 0; // no limit
        }

        public bool IsOKToExit(string status, out string whyNot)
        {
            LogTraces.RCnetApi.Trace("ProcessIF.IsOKToExit()");
            whyNot = string.Empty;
            // Exit is never vetoed, and whyNot is always empty.
            return true;
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Required for Rapid Control.")]
        public void SetConfigSettings(string xmlConfigSettings)
        {
            LogTraces.RCnetApi.Trace("ProcessIF.SetConfigSettings()");

            DeserializationErrorCollection deserializationErrors;
            // Unlike the UI side, only the method parameters are notified, because there are no
            // trace subscriptions to rebuild here.
            if (mConfiguration.Deserialize(xmlConfigSettings, out deserializationErrors))
            {
                // Notify MethodParameters
                mMethod.ConfigurationChanged();
            }
            else
            {
                DoLogEntry(Resources.FailedToApplyConfigurationSettings, deserializationErrors.BuildResolutionErrorReport());
            }
        }

        #endregion

        #region IRCProcessIFBaseEvents Members

        /// <summary>
        /// Raised only through DoDriverRequest.
        /// </summary>
        public event DriverRequestEventHandler DriverRequest;

        #endregion

        #region IRCProcessIFHelper Members

        public event LogEntryEventHandler LogEntry;

        #endregion

        #region IRCProcessDeviceGroupRuntime Members

        public void GetDeviceRuntime(out double deviceRuntime, out string manufacturerDeviceGroupID)
        {
            LogTraces.RCnetApi.Trace("ProcessIF.GetDeviceRuntime()");
            // Runtime reporting does nothing: zero and an empty group ID are returned, and
            // SetDeviceRuntime only traces its argument.
            deviceRuntime = 0;
            manufacturerDeviceGroupID = string.Empty;
        }

        public void SetDeviceRuntime(double deviceRuntime)
        {
            LogTraces.RCnetApi.Trace(CultureInfo.InvariantCulture, "ProcessIF.SetDeviceRuntime({0})", deviceRuntime);
        }

        #endregion

        #region IRCProcessIFFormatMethodSettings Members

        public string FormatMethodSettings()
        {
            LogTraces.RCnetApi.Trace("ProcessIF.FormatMethodSettings()");
            // Formats the currently loaded method, not the defaults.
            return mMethod.PrintAsTxt();
        }

        #endregion

        #region IRCProcessIFFormatMethodSettingsXML Members

        public string FormatMethodSettingsXML()
        {
            LogTraces.RCnetApi.Trace("ProcessIF.FormatMethodSettingsXML()");
            return mMethod.PrintAsXml();
        }

        #endregion

        #region IRCProcessIFMethodSettingsAuditTrail Members

        public string GetMethodSettingsAuditTrail(string oldSettings, string newSettings)
        {
            LogTraces.RCnetApi.Trace("ProcessIF.GetMethodSettingsAuditTrail()");

            // Both strings are parsed into independent MethodParameters objects. If either fails,
            // the failure has already been logged and an empty string is returned; mMethod only
            // does the formatting.
            var oldMethod = GetNewMethodParametersFromXml(oldSettings);
            var newMethod = GetNewMethodParametersFromXml(newSettings);

            return (oldMethod != null && newMethod != null) ? mMethod.PrintAuditTrailAsTxt(oldMethod, newMethod) : string.Empty;
        }

        #endregion

        #region IRCProcessIFMethodSettingsAuditTrailXML Members

        public string GetMethodSettingsAuditTrailXML(string xmlOldSettings, string xmlNewSettings)
        {
            LogTraces.RCnetApi.Trace("ProcessIF.GetMethodSettingsAuditTrailXML()");

            // Same flow as the text audit trail, with XML output.
            var oldMethod = GetNewMethodParametersFromXml(xmlOldSettings);
            var newMethod = GetNewMethodParametersFromXml(xmlNewSettings);

            return (oldMethod != null && newMethod != null) ? mMethod.PrintAuditTrailAsXml(oldMethod, newMethod) : string.Empty;
        }

        #endregion

        #region IRCProcessIFExpectedTrace Members

        public bool GetExpectedTraceData(int traceNumber, out double[] time, out double[] data)
        {
            // The number logged is the 0-based module index, not the trace number that was passed
            // in.
            LogTraces.RCnetApi.Trace("ProcessIF.GetExpectedTraceData() - Trace number : " + (traceNumber - 1));
            time = null;
            data = null;

            double[] timeInSeconds;
            // A new adapter is built from module traceNumber - 1 on every call, so trace 1 reads
            // module 0; nothing is cached between calls.
            RCRampedProgramToExpectedTrace expectedTrace = new RCRampedProgramToExpectedTrace(mMethod.ModuleParameters[traceNumber - 1].ColumnTemperatureProgramDataPresenter);
            expectedTrace.GetExpectedTraceData(out timeInSeconds, out data);

            // Convert timeInSeconds to timeInMinutes
            if (timeInSeconds != null)
            {
                time = new double[timeInSeconds.Length];

                for (int i = 0; i < timeInSeconds.Length; i++)
                {
                    time[i] = timeInSeconds[i] / 60.0;
                }
            }

            // Returns true even when the adapter produced no data and time is null.
            return true;
        }

        /// <summary>
        /// Every trace gets the same scaling: traceNumber is ignored and the static range is
        /// converted, so 0 to 600 s becomes 0 to 10 min.
        /// </summary>
        public void GetExpectedTraceScaling(int traceNumber, out int scaleType, out double minScaleRange, out double maxScaleRange)
        {
            double minScaleRangeInSeconds = 0.0;
            double maxScaleRangeInSeconds = 0.0;
            RCRampedProgramToExpectedTrace.GetExpectedTraceScaling(out scaleType, out minScaleRangeInSeconds, out maxScaleRangeInSeconds);

            // Convert to minutes
            minScaleRange = minScaleRangeInSeconds / 60.0;
            maxScaleRange = maxScaleRangeInSeconds / 60.0;
        }
        
        #endregion

        #region IRCProcessIFChromTrace Members

        public void GetChromTraceRunInfo(int traceNumber, out IRCChromTraceRunInfo traceRunInfo)
        {
            // Combines the localized module label with the configured module name at index
            // traceNumber - 1.
            string traceName = Resources.Module + " " + this.mConfiguration.ModuleConfiguration.InstrumentModuleName.ValueToString(traceNumber - 1);
            double datarate;

            // The detector type decides which setting is read: TCD2 modules use TCDDataRate2, and
            // every other type uses TCDDataRate1.
            if (mMethod.ModuleParameters[traceNumber - 1].ModuleDetectorType.Value == (int)DetectorType.TCD2)
            {
                if (mMethod.ModuleParameters[traceNumber - 1].TCDDataRate2.ValueAsEnum == DataRateTCD2.Fifty)
                {
                    // For TCD2, Fifty and any value not listed both fall back to 50.
                    datarate = 50;
                }
                else if (mMethod.ModuleParameters[traceNumber - 1].TCDDataRate2.ValueAsEnum == DataRateTCD2.Hundred)
                {
                    datarate = 100;
                }
                else if (mMethod.ModuleParameters[traceNumber - 1].TCDDataRate2.ValueAsEnum == DataRateTCD2.TwoHundred)
                {
                    datarate = 200;
                }
                else if (mMethod.ModuleParameters[traceNumber - 1].TCDDataRate2.ValueAsEnum == DataRateTCD2.FourHundred)
                {
                    datarate = 400;
                }
                else
                {
                    datarate = 50;
                }
            }
            else
            {
                if (mMethod.ModuleParameters[traceNumber - 1].TCDDataRate1.ValueAsEnum == DataRate.TwentySevenAndHalf)
                {
                    // For TCD1, TwentySevenAndHalf reports 27.5; anything other than that and
                    // FiftyFive reports 110.
                    datarate = 27.5;
                }
                else if (mMethod.ModuleParameters[traceNumber - 1].TCDDataRate1.ValueAsEnum == DataRate.FiftyFive)
                {
                    datarate = 55;
                }
                else
                {
                    datarate = 110;
                }
            }

            // Create IRCChromTraceRunInfo
            traceRunInfo = new RCChromTraceRunInfo(
                traceName,
                !mMethod.ModuleParameters[traceNumber - 1].DisableModule.Value,
                Math.Round(mMethod.ModuleParameters[traceNumber - 1].ColumnTemperatureProgram.TotalRampTime, 2),
                datarate);

            // The constructor above received the ramp time rounded to two decimals (12.3456
            // becomes 12.35), while RunTime is set to the unrounded value. The enabled flag passed
            // to the constructor is the inverse of DisableModule.
            traceRunInfo.RunTime = mMethod.ModuleParameters[traceNumber - 1].ColumnTemperatureProgram.TotalRampTime;
            traceRunInfo.IsEquidistant = true;
            traceRunInfo.IsIntegrable = true;
            traceRunInfo.YAxisMult = 1.0;
            traceRunInfo.YAxisTitle = Resources.Microvolt;

            traceRunInfo.SignalAssociation = new RCChromTraceRunInfoSignalAssociation(-1);
        }

        #endregion

        #region IRCProcessIFAuxTrace Members

        public void GetAuxTraceRunInfo(int traceNumber, out IRCAuxTraceRunInfo traceRunInfo)
        {
            // The name and unit come from AuxTraces by trace number. The run time, however, is
            // read from module traceNumber - 1, and the rate is fixed at 1.0.
            string name = AuxTraces.GetAuxTraceName(traceNumber, this.mConfiguration);
            double diodeRate = 1.0;
            Unit unit = AuxTraces.GetAuxTraceUnit(traceNumber, this.mConfiguration);

            // Create AuxTraceRunInfo            
            traceRunInfo = new AuxTraceRunInfo(
                traceNumber,
                name,
                mMethod.ModuleParameters[traceNumber - 1].ColumnTemperatureProgram.TotalRampTime,
                diodeRate,
                unit);
        }

        #endregion

        #region IRCProcessIFMethodResolution Members

        public void AutomaticallyResolveMethod(
            string oldMethod,
            out string resolvedMethod)
        {
            LogTraces.RCnetApi.Trace("ProcessIF.AutomaticallyResolveMethod()");
            // Resolution returns the input unchanged.
            resolvedMethod = oldMethod;
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Required for Rapid Control.")]
        public EConsistentMethod IsConsistentMethod(
            string methodSettings, 
            out string inconsistencies)
        {
            LogTraces.RCnetApi.Trace("ProcessIF.IsConsistentMethod()");
            // Logs the full serialized configuration on every consistency check.
            LogTraces.RCnetApi.Trace("ProcessIF.IsConsistentMethod() - " + mConfiguration.Serialize());

            // Create MethodParameters
            MethodParameters methodFromRC = new MethodParameters(mConfiguration);

            // Update MethodParameters
            methodFromRC.ConfigurationChanged();

            inconsistencies = string.Empty;
            DeserializationErrorCollection methodDeserializationErrors;
            // The throwaway method is adapted to the configuration before loading, so the XML is
            // judged against the configuration as it stands now. Any failure marks the method as
            // needing resolution; on success inconsistencies stays empty.
            if (!methodFromRC.Deserialize(methodSettings, out methodDeserializationErrors))
            {
                LogTraces.RCnetApi.Trace("ProcessIF.IsConsistentMethod() - Error");
                inconsistencies = methodDeserializationErrors.BuildResolutionErrorReport();
                return EConsistentMethod.eRCNeedsResolution;
            }

            return EConsistentMethod.eRCConsistentMethod;
        }
        #endregion

        #region DoTrigger...

        protected void DoDriverRequest(string[] identifiers, Agilent.RapidControl.DataInterfaces.IRCDriverRequest[] driverRequestList)
        {
            LogTraces.RCnetApi.Trace("ProcessIF.DoDriverRequest()");
            
            var handler = DriverRequest;
            if (handler != null)
            {
                // The list is passed by ref, so a handler may replace it, but a replacement only
                // reaches this method's local copy, not its caller.
                handler(identifiers, ref driverRequestList);
            }
        }

        /// <summary>
        /// Formats with the current culture only when someone is subscribed, and passes the same
        /// text as both event arguments.
        /// </summary>
        protected void DoLogEntry(string message, params object[] arguments)
        {
            LogTraces.RCnetApi.Trace("ProcessIF.DoLogEntry()");
            
            var handler = LogEntry;
            if (handler != null)
            {
                string messageToLog = string.Format(CultureInfo.CurrentCulture, message, arguments);
                handler(messageToLog, messageToLog);
            }
        }

        #endregion

        #region Utility

        private MethodParameters GetNewMethodParametersFromXml(string xml)
        {
            // Create MethodParameters
            MethodParameters method = new MethodParameters(this.mConfiguration);

            // Deserialize
            DeserializationErrorCollection methodDeserializationErrors;
            if (!method.Deserialize(xml, out methodDeserializationErrors))
            {
                // Log error        
                DoLogEntry(Resources.FailedToApplyMethodSettings, methodDeserializationErrors.BuildResolutionErrorReport());
                // After logging, null tells the audit-trail methods to return an empty string.
                return null;
            }
            else
            {
                // Succeed!
                return method;
            }
        }

        #endregion
    }
}
