/*
 * Exercises ConfigIF on configuration XML: the defaults, a two-module configuration read live from
 * a local InstrumentServer, a malformed string, audit trails between two configurations,
 * connection and key-slot data, and the trace layout. Each test builds its own ConfigIF. WithLog
 * collects the display text of LogEntry, so a test can check that a failure logs exactly once and
 * valid input logs nothing. Parse asserts that deserialization succeeded, so a test can edit the
 * parameters and serialize them again.
 */
namespace FusionGC.Tests.Jobs
{
    using System.Collections.Generic;
    using Agilent.RapidControl.DataInterfaces;
    using InstrumentStandIn;
    using Nortadex.Drivers.FusionGC.BusinessObjects;
    using Nortadex.Drivers.FusionGC.RC.Net.Configuration;
    using Nortadex.Drivers.FusionGC.Resource;
    using Persistent.Drivers.Parameters;
    using Xunit;

    /// <summary>The configuration jobs of ConfigIF, with the stand-in's two-module configuration.</summary>
    public class ConfigurationJobsTests
    {
        /// <summary>
        /// The server runs only long enough to answer the host's activate request. Once it is
        /// disposed, ConfigIF works on the returned XML alone.
        /// </summary>
        private static string TwoModuleConfiguration()
        {
            using (var instrument = new InstrumentServer())
            {
                instrument.Start();
                return Host.ConfigurationFrom(instrument);
            }
        }

        private static ConfigurationParameters Parse(string xml)
        {
            var configuration = new ConfigurationParameters();
            DeserializationErrorCollection errors;
            Assert.True(configuration.Deserialize(xml, out errors));
            return configuration;
        }

        private static ConfigIF WithLog(List<string> log)
        {
            var config = new ConfigIF();
            config.LogEntry += (display, invariant) => log.Add(display);
            return config;
        }

        [Fact]
        public void J1DefaultConfigurationIsAcceptedAndPrintedWithNoModules()
        {
            var log = new List<string>();
            var config = WithLog(log);
            string xml;
            config.GetDefaultConfigSettings(out xml);
            ConfigurationParameters defaults = Parse(xml);
            Assert.Equal("0.0.0.0", defaults.IPAddress.Value);
            Assert.True(defaults.UseIPAddress.Value);
            Assert.Equal(0, defaults.NumberOfModulesInstalled.Value);
            Assert.Equal(CarrierGas.Helium, defaults.C4GasConnector.ValueAsEnum);

            // The defaults are applied and formatted without a log entry. With no modules
            // installed there is no carrier gas section and the chromatogram trace count is zero.
            config.SetConfigSettings(xml);
            string text = config.FormatConfigSettings();
            Assert.Empty(log);
            Assert.Contains("0.0.0.0", text);
            Assert.DoesNotContain(Resources.CarrierGasConfiguration, text);
            Assert.Equal(0, config.GetTotalNumberOfChromTraces());
        }

        [Fact]
        public void J2TwoModuleConfigurationIsFormattedAsTextAndXml()
        {
            var config = new ConfigIF();
            config.SetConfigSettings(TwoModuleConfiguration());
            string text = config.FormatConfigSettings();
            Assert.Contains("127.0.0.1", text);
            Assert.Contains("PN-0001", text);
            Assert.Contains("Column B, 10 m", text);
            // The gas connector lines follow the configuration. The C1 connector heading and the
            // C2-connected text appear, while the C2 and C3 connector headings do not.
            Assert.Contains(Resources.GasConnectorC1, text);
            Assert.Contains(Resources.C2ConnectedToGas, text);
            Assert.DoesNotContain(Resources.GasConnectorC2, text);
            Assert.DoesNotContain(Resources.GasConnectorC3, text);
            string xml = config.FormatConfigSettingsXML();
            Assert.Contains("SN0001-B", xml);
            Assert.Contains("CarrierGasConfiguration", xml);
        }

        [Fact]
        public void J2MalformedConfigurationIsLoggedAndTheKeptOneIsPrinted()
        {
            var log = new List<string>();
            var config = WithLog(log);
            // An unclosed root element fails to deserialize and gives one log entry. The earlier
            // settings stay in place, and for a new ConfigIF those are the defaults, so the
            // default address is still printed.
            config.SetConfigSettings("<Root>");
            Assert.Equal(new[] { Resources.FailedToApplyConfigurationSettings }, log);
            Assert.Contains("0.0.0.0", config.FormatConfigSettings());
        }

        [Fact]
        public void J3AuditTrailListsTheAddressInUseOnly()
        {
            var log = new List<string>();
            var config = WithLog(log);
            string old = TwoModuleConfiguration();
            ConfigurationParameters changed = Parse(old);
            // Only the address changes and UseIPAddress is still true, so both the old address and
            // the new one appear in the trail.
            changed.IPAddress.Value = "10.0.0.7";
            string trail = config.GetConfigAuditTrail(old, changed.Serialize());
            Assert.Contains("127.0.0.1", trail);
            Assert.Contains("10.0.0.7", trail);

            // After switching to the host name, the trail shows the name and the UseIPAddress
            // change. The new address is no longer in use and is left out.
            changed.UseIPAddress.Value = false;
            changed.HostName.Value = "gc-lab";
            trail = config.GetConfigAuditTrailXML(old, changed.Serialize());
            Assert.Contains("gc-lab", trail);
            Assert.Contains(Resources.UseIPAddress, trail);
            Assert.DoesNotContain("10.0.0.7", trail);

            // Unparsable new settings give an empty trail and the single log entry. The two valid
            // trails before it logged nothing.
            Assert.Equal(string.Empty, config.GetConfigAuditTrail(old, "not xml"));
            Assert.Equal(new[] { Resources.FailedToApplyConfigurationSettings }, log);
        }

        [Fact]
        public void J4OptionsConnectionAndKeySlots()
        {
            var config = new ConfigIF();
            config.SetConfigSettings(TwoModuleConfiguration());
            IRCConfigOptions options;
            IRCConnectionInfo connection;
            int[] slots;
            config.GetConfigOptions(out options);
            config.GetConnectionInfo(out connection);
            // There is a single key slot, 0, and the connection reports a TCPIP type at the
            // configured address.
            config.GetKeySlots(out slots);
            Assert.Equal(options.ModuleID, options.UniqueStorageName);
            Assert.True(options.WantDownloadTabSupport && options.WantUploadMethodSupport);
            Assert.Equal("127.0.0.1", connection.Address);
            Assert.Equal("TCPIP", connection.Type);
            Assert.Equal(new[] { 0 }, slots);
        }

        [Fact]
        public void J5TraceLayoutNamesEachModule()
        {
            var config = new ConfigIF();
            config.SetConfigSettings(TwoModuleConfiguration());
            // Trace numbers are 1-based per module: 2 is module B and 1 is module A. The two
            // modules give two expected traces and two aux traces, and B's aux trace reads signal
            // 2.
            Assert.Equal(2, config.GetTotalNumberOfExpectedTraces());
            Assert.Equal(2, config.GetTotalNumberOfAuxTraces());
            IRCExpectedTraceInfo expected;
            IRCChromTraceInfo chrom;
            IRCAuxTraceInfo aux;
            config.GetExpectedTraceInfo(2, out expected);
            config.GetChromTraceInfo(1, out chrom);
            config.GetAuxTraceInfo(2, out aux);
            Assert.Equal(Resources.Module + " B - " + Resources.ColumnTemperature, expected.TraceName);
            Assert.Equal(Resources.Module + " A", chrom.TraceName);
            Assert.Equal(Resources.Microvolt, chrom.YAxisTitle);
            Assert.Equal(Resources.Module + " B " + Resources.ColumnTemperature, aux.TraceName);
            Assert.Equal(2, aux.SignalIndex);
        }
    }
}
