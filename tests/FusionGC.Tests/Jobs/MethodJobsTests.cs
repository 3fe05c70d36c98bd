/*
 * Runs ProcessIF's method jobs on XML: default and edited methods, text and XML formatting, audit
 * trails, expected traces, run information, consistency checks and run limits. Process reads the
 * two-module configuration from a briefly started InstrumentServer and applies it, so each
 * ProcessIF then works without a live instrument. EditedMethod builds from that configuration the
 * method an edit would produce. mLog gathers LogEntry display text, and since xUnit makes a new
 * class instance per test, it starts empty in each test.
 */
namespace FusionGC.Tests.Jobs
{
    using System.Collections.Generic;
    using Agilent.RapidControl.DataInterfaces;
    using Agilent.RapidControl.ProcessInterfaces;
    using InstrumentStandIn;
    using Nortadex.Drivers.FusionGC.BusinessObjects;
    using Nortadex.Drivers.FusionGC.RC.Net.Method;
    using Nortadex.Drivers.FusionGC.Resource;
    using Persistent.Drivers.Parameters;
    using Xunit;

    /// <summary>The worker-side method jobs of ProcessIF, with the stand-in's two-module configuration (B is a TCD2).</summary>
    public class MethodJobsTests
    {
        private readonly List<string> mLog = new List<string>();

        /// <summary>
        /// The server is disposed before the ProcessIF is created, so the configuration XML is all
        /// the process gets.
        /// </summary>
        private ProcessIF Process(out string configuration)
        {
            using (var instrument = new InstrumentServer())
            {
                instrument.Start();
                configuration = Host.ConfigurationFrom(instrument);
            }

            var process = new ProcessIF();
            process.LogEntry += (display, invariant) => mLog.Add(display);
            process.SetConfigSettings(configuration);
            return process;
        }

        /// <summary>A method as the editor makes it: module A disabled, module B with another inject time, TCD2 rate, sensitivity and a ramp.</summary>
        private static string EditedMethod(string configuration)
        {
            var config = new ConfigurationParameters();
            DeserializationErrorCollection errors;
            config.Deserialize(configuration, out errors);
            var method = new MethodParameters(config);
            // ConfigurationChanged is called right after construction and before ModuleParameters
            // is indexed. ShortMethod and the editor test follow the same order.
            method.ConfigurationChanged();
            method.ModuleParameters[0].DisableModule.Value = true;
            method.ModuleParameters[1].InjectTime.Value = 50;
            method.ModuleParameters[1].TCDDataRate2.ValueAsEnum = DataRateTCD2.FourHundred;
            method.ModuleParameters[1].TCDSensitivity.ValueAsEnum = Sensitivity.High;
            // The first row holds 50 for 10. The second rises 30 at rate 6, taking 5, then holds
            // 5. This gives the times 0, 10, 15 and 20 that J19 checks.
            ModuleMethodParameters.SetRampTimeProgramInJsonForm(method.ModuleParameters[1].ColumnTemperatureProgram,
                "[{\"value\":50,\"rate\":1,\"holdTime\":10},{\"value\":80,\"rate\":6,\"holdTime\":5}]");
            return method.Serialize();
        }

        [Fact]
        public void J16DefaultMethodCarriesEachModulesDetectorAndRoundTrips()
        {
            string xml;
            // A ProcessIF with no configuration still gives a default method that it can apply and
            // format.
            new ProcessIF().GetDefaultMethodSettings(out xml);
            var process = new ProcessIF();
            process.SetMethodSettings(xml);
            Assert.Contains(Resources.SamplingTime, process.FormatMethodSettings());

            string configuration;
            process = Process(out configuration);
            process.GetDefaultMethodSettings(out xml);
            // Once the configuration is applied, the default method carries a detector type taken
            // from it.
            Assert.Contains("<Numerical identifier=\"Detector type\">3</Numerical>", xml);
            string edited = EditedMethod(configuration);
            process.SetMethodSettings(edited);
            process.GetMethodSettings(out xml);
            // The edited method comes back character for character.
            Assert.Equal(edited, xml);

            process.SetMethodSettings("<Root/>");
            // The log holds only this entry, so none of the earlier valid settings logged
            // anything.
            Assert.Equal(new[] { Resources.FailedToApplyMethodSettings }, mLog);
        }

        [Fact]
        public void J17MethodIsFormattedPerModuleWithItsDetectorRate()
        {
            string configuration;
            ProcessIF process = Process(out configuration);
            process.SetMethodSettings(EditedMethod(configuration));
            string text = process.FormatMethodSettings();
            Assert.Contains(Resources.SampleInletHeater, text);
            Assert.Contains(Resources.Detector + " - " + Resources.TCD + "2", text);
            // Module A's rate was not edited and shows 110 Hz, while B shows the 400 Hz set in
            // EditedMethod.
            Assert.Contains(Resources.HundredAndTen + " Hz", text);
            Assert.Contains(Resources.FourHundred + " Hz", text);
            Assert.Contains(text.Split('\n'), l => l.Contains(Resources.Sensitivity) && l.TrimEnd().EndsWith(Resources.High));
            // Splitting on the backflush label gives two pieces, which means the label occurs
            // exactly once in the text.
            Assert.Equal(2, text.Split(new[] { Resources.BackflushTime }, System.StringSplitOptions.None).Length);
            Assert.Contains("Column B, 10 m", process.FormatMethodSettingsXML());
        }

        [Fact]
        public void J18AuditTrailListsTheModuleChanges()
        {
            string configuration;
            ProcessIF process = Process(out configuration);
            string old;
            process.GetDefaultMethodSettings(out old);
            // Against the default method, each edit in EditedMethod shows up: the disabled module,
            // the inject time and the TCD2 rate.
            string trail = process.GetMethodSettingsAuditTrail(old, EditedMethod(configuration));
            Assert.Contains(Resources.DisableModule, trail);
            Assert.Contains(Resources.InjectTime, trail);
            Assert.Contains(Resources.FourHundred, trail);
            Assert.Contains(Resources.InjectTime, process.GetMethodSettingsAuditTrailXML(old, EditedMethod(configuration)));

            // Malformed new settings give an empty trail and the only log entry.
            Assert.Equal(string.Empty, process.GetMethodSettingsAuditTrail(old, "<Root>"));
            Assert.Equal(new[] { Resources.FailedToApplyMethodSettings }, mLog);
        }

        [Fact]
        public void J19ExpectedTraceFollowsTheTemperatureProgram()
        {
            string configuration;
            ProcessIF process = Process(out configuration);
            process.SetMethodSettings(EditedMethod(configuration));
            double[] time, data;
            Assert.True(process.GetExpectedTraceData(2, out time, out data));
            // Trace 2 is module B: 50 held until 10, a rise to 80 reached at 15, then held until
            // 20.
            Assert.Equal(new[] { 0d, 10d, 15d, 20d }, time);
            Assert.Equal(new[] { 50d, 50d, 80d, 80d }, data);
            process.GetExpectedTraceData(1, out time, out data);
            // Disabled module A still gets a trace, running from 0 to 20.
            Assert.Equal(new[] { 0d, 20d }, time);
        }

        [Fact]
        public void J20RunInfoTakesEachModulesRateAndRunTime()
        {
            string configuration;
            ProcessIF process = Process(out configuration);
            process.SetMethodSettings(EditedMethod(configuration));
            IRCChromTraceRunInfo a, b;
            process.GetChromTraceRunInfo(1, out a);
            process.GetChromTraceRunInfo(2, out b);
            // Disabled module A does not acquire but keeps its 110 Hz rate. B acquires at 400 Hz
            // for 20, and its signal association is -1.
            Assert.False(a.Acquire);
            Assert.Equal(110, a.SampleFreq);
            Assert.True(b.Acquire);
            Assert.Equal(400, b.SampleFreq);
            Assert.Equal(20, b.RunTime);
            Assert.Equal(-1, b.SignalAssociation.SignalAssociation);
            IRCAuxTraceRunInfo aux;
            process.GetAuxTraceRunInfo(2, out aux);
            Assert.Equal(20, aux.RunTime);
            Assert.Equal(Resources.Module + " B " + Resources.ColumnTemperature, aux.TraceName);
        }

        [Fact]
        public void J21MethodThatDoesNotDeserializeNeedsResolution()
        {
            string configuration;
            ProcessIF process = Process(out configuration);
            string xml, inconsistencies, resolved;
            process.GetDefaultMethodSettings(out xml);
            Assert.Equal(EConsistentMethod.eRCConsistentMethod, process.IsConsistentMethod(xml, out inconsistencies));
            Assert.Equal(string.Empty, inconsistencies);
            // Replace changes every >90< element value to 999, so the method no longer
            // deserializes and is reported as needing resolution, with a nonempty explanation.
            string broken = xml.Replace(">90<", ">999<");
            Assert.Equal(EConsistentMethod.eRCNeedsResolution, process.IsConsistentMethod(broken, out inconsistencies));
            Assert.NotEmpty(inconsistencies);
            process.AutomaticallyResolveMethod(broken, out resolved);
            // Automatic resolution hands the broken method back unchanged.
            Assert.Equal(broken, resolved);
        }

        [Fact]
        public void J22WorkerPutsNoLimitsOnTheRun()
        {
            // A ProcessIF with neither configuration nor method sets no limits. Run time and
            // maximum run time are both zero, and exiting from Idle is allowed with no reason
            // given.
            var process = new ProcessIF();
            double runtime;
            string group, whyNot;
            process.GetDeviceRuntime(out runtime, out group);
            Assert.True(process.ValidateEntireMethod());
            Assert.Equal(0, process.GetDeviceMaximumRunTime());
            Assert.Equal(0, runtime);
            Assert.True(process.IsOKToExit("Idle", out whyNot));
            Assert.Equal(string.Empty, whyNot);
        }
    }
}
