/*
 * Tests the driver's control interface and kernel against a local InstrumentServer that records
 * the path of every request it receives. Some tests go through ControlIF: request and response,
 * initialize, terminate, dispose and status. Others use Session, which builds a kernel directly on
 * an event dispatcher, loads the server's configuration and sends the activate request so the
 * kernel starts polling. Status XML is navigated by identifiers with Value. Asynchronous effects
 * are awaited with Until, which rechecks every 100 ms up to a deadline. Events gathers log texts
 * and connection states under one lock, because the kernel raises them while the test thread
 * reads.
 */
namespace FusionGC.Tests.Jobs
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using System.Xml.Linq;
    using Agilent.RapidControl.Types;
    using InstrumentStandIn;
    using Nortadex.Drivers.FusionGC.BusinessObjects;
    using Nortadex.Drivers.FusionGC.Control;
    using Nortadex.Drivers.FusionGC.RC.Net.Control;
    using Persistent.Drivers.Libraries.RCnet.Notification;
    using Persistent.Drivers.Parameters;
    using Persistent.Drivers.Utilities;
    using Xunit;

    /// <summary>The control jobs through ControlIF, and the status-poll rules behind the licence check (kernel path).</summary>
    public class ControlJobsTests
    {
        /// <summary>
        /// The invariant log text each test looks for when the kernel reaches the instrument.
        /// </summary>
        private const string Established = "Instrument to Controller communication established.";

        [Fact]
        public void RequestResponseActivatesAndReadsTheConfigurationByAddressOrHostName()
        {
            using (var instrument = new InstrumentServer())
            using (var control = new ControlIF())
            {
                instrument.Start();
                foreach (bool useIPAddress in new[] { true, false })
                {
                    string response, hostName = useIPAddress ? string.Empty : "localhost";
                    control.DoRequestResponse(Host.ActivateRequest(useIPAddress ? "127.0.0.1" : "0.0.0.0", useIPAddress, hostName), out response);

                    var reply = DriverRequestSerializationHelper.Deserialize(response);
                    Assert.Equal("DriverRequestActivateCommunication", reply.Identifier);
                    Assert.Equal("True", reply.Arguments["DriverRequestSuccessParameters"]);
                    Assert.Equal(string.Empty, reply.Arguments["DriverRequestErrorStringParameters"]);
                    Assert.Equal("127.0.0.1", reply.Arguments["IPAddress"]);
                    Assert.Equal(useIPAddress.ToString(), reply.Arguments["UseIPAddress"]);
                    var cfg = new ConfigurationParameters();
                    DeserializationErrorCollection errors;
                    // The configuration XML inside the reply is deserialized: 2 modules, serial
                    // and part number, address, the flag, and the host name, which is empty when
                    // connecting by address.
                    Assert.True(cfg.Deserialize(reply.Arguments["DriverRequestXmlParameters"], out errors));
                    Assert.Equal(new object[] { 2, "SN0001", "PN-0001", "127.0.0.1", useIPAddress, hostName },
                        new object[] { cfg.NumberOfModulesInstalled.Value, cfg.SerialNumber.Value, cfg.PartNumber.Value, cfg.IPAddress.Value, cfg.UseIPAddress.Value, cfg.HostName.Value });
                }

                // Only the first three requests are checked, in order: serial number, public
                // configuration, then the licence file.
                Assert.Equal(new[] { "/system/systemInfo/systemSerialNumber", "/scm/sessions/system-manager/publicConfiguration", "/userData/openlab-fusion.license" }, instrument.Requests.Take(3));
            }
        }

        [Fact]
        public void RequestResponseRefusesUnknownOrEmptyRequestsAndAnAbsentInstrument()
        {
            using (var control = new ControlIF())
            {
                string unknown, empty, absent;
                // An unknown identifier and an empty string both get an empty response. Activation
                // with no server running gets a reply whose success flag is "False" and which
                // carries an error text.
                control.DoRequestResponse(DriverRequestSerializationHelper.Serialize(new DriverRequest("DriverRequestUnknown")), out unknown);
                control.DoRequestResponse(string.Empty, out empty);
                control.DoRequestResponse(Host.ActivateRequest(), out absent);

                Assert.Equal(string.Empty, unknown);
                Assert.Equal(string.Empty, empty);
                var reply = DriverRequestSerializationHelper.Deserialize(absent);
                Assert.Equal("False", reply.Arguments["DriverRequestSuccessParameters"]);
                Assert.Equal("Transferring Data from controller to Instrument.", reply.Arguments["DriverRequestErrorStringParameters"]);
            }
        }

        [Fact]
        public void InitializeDeviceIsRefusedByTheLicenceAndReportsOffline()
        {
            using (var instrument = new InstrumentServer())
            {
                instrument.Start();
                string cfg = Host.ConfigurationFrom(instrument);
                var events = new Events();
                using (var control = new ControlIF())
                {
                    control.LogError += events.OnLog;
                    control.SetDeviceConnectionState += events.OnConnection;
                    control.SetConfigSettings(cfg);
                    // InitializeDevice works asynchronously, so the test waits for the licence
                    // refusal before noting the request count. A second InitializeDevice must send
                    // no new requests, status stays at CommunicationState 0, and no Online or
                    // established event appears.
                    control.InitializeDevice();

                    // A prefix match, because the logged licence message may continue after this
                    // text.
                    Until(() => events.Has(l => l.StartsWith("Cannot Connect To Instrument. Check license", StringComparison.Ordinal)));
                    int requests = instrument.Requests.Length;
                    control.InitializeDevice();
                    string status;
                    control.GetDeviceStatus(out status);

                    Assert.Equal(requests, instrument.Requests.Length);
                    Assert.Equal("0", Value(status, "CommunicationState"));
                    Assert.DoesNotContain(EDeviceConnectionStates.Online, events.Connection);
                    Assert.False(events.Has(l => l == Established));
                }
            }
        }

        [Fact]
        public void KernelPathGoesOnlineAndFillsTheStatus()
        {
            using (var s = new Session())
            {
                // Once CommunicationState is "1", a single status snapshot is checked. Run state
                // is NotReady and the description is Online, with an inlet set point of 100.
                // Modules A and B are online and C is not, and module B reports 80, 90 and 50.
                s.Until(() => s.Status("CommunicationState") == "1");
                string status = s.Kernel.SerializeStatus();

                Assert.True(s.Events.Has(l => l == Established));
                Assert.Contains(EDeviceConnectionStates.Online, s.Events.Connection);
                Assert.Equal(Index(InstrumentRunState.NotReady), Value(status, "RunState"));
                Assert.Equal("Online", Value(status, "CommunicationStateDescription"));
                Assert.Equal("100", Value(status, "SetInletTemperature"));
                Assert.Equal(new[] { "true", "true", "false" }, new[] { "A", "B", "C" }.Select(m => Value(status, "Module" + m + "Status", "IsModuleOnline")));
                Assert.Equal(new[] { "80", "90", "50" }, new[] { "TCDTemperature", "InjectorTemperature", "ActualColumnTemperature" }.Select(id => Value(status, "ModuleBStatus", id)));
            }
        }

        [Fact]
        public void StatusIsOfflineBeforeAnyConnection()
        {
            string status;
            using (var control = new ControlIF())
            {
                // Without any configuration or connection, the status is already complete and
                // offline. The string is captured before disposal and checked afterwards.
                control.GetDeviceStatus(out status);
            }

            Assert.Equal("0", Value(status, "CommunicationState"));
            Assert.Equal(Index(InstrumentRunState.Offline), Value(status, "RunState"));
            Assert.Equal("false", Value(status, "ModuleAStatus", "IsModuleOnline"));
        }

        [Fact]
        public void TerminateKeepsTheKernelForTheNextRunAndDisposeStopsIt()
        {
            using (var instrument = new InstrumentServer())
            {
                instrument.Start();
                string cfg = Host.ConfigurationFrom(instrument);
                // KeptKernelFactory gives the test the kernel ControlIF holds, so it can send the
                // activate request directly. The test then waits for a heater request as proof
                // that polling runs.
                var factory = new KeptKernelFactory();
                using (var control = new ControlIF(factory, new KernelToControlIFEventsDispatcher()))
                {
                    control.SetConfigSettings(cfg);
                    factory.Kernel.DriverRequest(Host.ActivateRequest());
                    Until(() => instrument.Requests.Any(r => r.EndsWith(":tcdHeater/$public/value", StringComparison.Ordinal)));

                    // After TerminateDevice the status still reaches CommunicationState 1, so the
                    // kernel is kept. After Dispose, the request count taken at once must not grow
                    // during the next 2.5 s.
                    control.TerminateDevice();
                    string status = null;
                    Until(() => { control.GetDeviceStatus(out status); return Value(status, "CommunicationState") == "1"; });

                    control.Dispose();
                    int requests = instrument.Requests.Length;
                    Thread.Sleep(2500);

                    Assert.Equal(requests, instrument.Requests.Length);
                }
            }
        }

        [Fact]
        public void StatusPollMapsInstrumentStatesAndLogsEachNewErrorOnce()
        {
            const string pressureError = "Carrier Gas Pressure Error";
            // The session starts with the server in the carrier gas pressure error state, and the
            // test waits up to 30 s for the matching run state. The error is logged exactly once,
            // with header "3" and the error text as description.
            using (var s = new Session("public:error-carrier-gas-pressure"))
            {
                s.Until(() => s.Status("RunState") == Index(InstrumentRunState.ErrorCarrierGasPressure), 30);
                Assert.Equal(1, s.Events.Count(l => l == pressureError));
                Assert.Equal("3", s.Status("StatusHeaderParameter"));
                Assert.Equal(pressureError, s.Status("RunStateDescription"));

                string error = s.Instrument.ErrorState;
                // The server's state is cycled through loading, running, none (which maps to
                // Ready) and back to the error, and each run state is awaited in turn. Going back
                // into the error must log it a second time, so an error is logged once per entry
                // into that state, not once per poll.
                var states = new[] { InstrumentServer.LoadingMethod, InstrumentServer.MethodRunning, null, error };
                var expected = new[] { InstrumentRunState.LoadingMethod, InstrumentRunState.Running, InstrumentRunState.Ready, InstrumentRunState.ErrorCarrierGasPressure };
                for (int i = 0; i < states.Length; i++)
                {
                    s.Instrument.ErrorState = states[i];
                    s.Until(() => s.Status("RunState") == Index(expected[i]));
                }

                s.Until(() => s.Events.Count(l => l == pressureError) == 2);
            }
        }

        [Fact]
        public void LostLinkGoesOfflineAndReconnectsWhenTheInstrumentAnswersAgain()
        {
            using (var s = new Session())
            {
                s.Until(() => s.Status("CommunicationState") == "1");
                // Public configuration requests now fail with 500. The kernel must log the lost
                // connection, report Offline and show CommunicationState 0.
                s.Instrument.SetFault("publicConfiguration", 500);

                s.Until(() => s.Events.Has(l => l == "Connection to instrument lost.") && s.Events.LastConnection == EDeviceConnectionStates.Offline && s.Status("CommunicationState") == "0");
                // Further serial-number requests within 15 s show the kernel trying to reconnect.
                // Once faults are cleared, it must come back Online with a second established
                // message.
                Func<int> attempts = () => s.Instrument.Requests.Count(r => r.EndsWith("systemSerialNumber", StringComparison.Ordinal));
                int before = attempts();
                s.Until(() => attempts() > before, 15);
                s.Instrument.ClearFaults();

                s.Until(() => s.Events.LastConnection == EDeviceConnectionStates.Online && s.Status("CommunicationState") == "1", 20);
                Assert.Equal(2, s.Events.Count(l => l == Established));
            }
        }

        private static string Index(InstrumentRunState state)
        {
            // Run states appear in the status XML as invariant integer strings, so expected values
            // are built the same way.
            return ((int)state).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>The value of a status parameter, found by the identifiers of its containers and its own.</summary>
        private static string Value(string xml, params string[] path)
        {
            // Starts at the root's Container child and, for each identifier, steps to the first
            // child element carrying it. First throws on a wrong path, which fails the test. The
            // element's text is returned.
            XElement element = XDocument.Parse(xml).Root.Element("Container");
            foreach (string id in path)
            {
                element = element.Elements().First(e => (string)e.Attribute("identifier") == id);
            }

            return element.Value;
        }

        private static void Until(Func<bool> condition, int seconds = 20)
        {
            // The condition is checked before each sleep, so a condition that is already true
            // returns at once. Past the deadline, Assert.True fails the test with "timed out".
            DateTime deadline = DateTime.UtcNow.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < deadline, "timed out");
                Thread.Sleep(100);
            }
        }

        /// <summary>The host events received.</summary>
        private sealed class Events
        {
            /// <summary>
            /// mLogs also serves as the lock for Connection, so both lists are updated under one
            /// lock.
            /// </summary>
            private readonly List<string> mLogs = new List<string>();

            public readonly List<EDeviceConnectionStates> Connection = new List<EDeviceConnectionStates>();

            public EDeviceConnectionStates LastConnection
            {
                // Returns the enum's default value while no connection state has been recorded
                // yet.
                get { lock (mLogs) { return Connection.LastOrDefault(); } }
            }

            /// <summary>
            /// Only the invariant text is kept; the code and the display text are ignored.
            /// </summary>
            public void OnLog(ELogErrorCodes code, string display, string invariant)
            {
                lock (mLogs) { mLogs.Add(invariant); }
            }

            public void OnConnection(EDeviceConnectionStates state)
            {
                lock (mLogs) { Connection.Add(state); }
            }

            public bool Has(Func<string, bool> match)
            {
                return Count(match) > 0;
            }

            public int Count(Func<string, bool> match)
            {
                lock (mLogs) { return mLogs.Count(match); }
            }
        }

        /// <summary>Hands ControlIF real kernels and keeps the first, the one ControlIF holds.</summary>
        private sealed class KeptKernelFactory : IKernelFactory
        {
            public IKernel Kernel { get; private set; }

            /// <summary>
            /// Each call creates a real kernel and returns it. The ?? keeps only the first one, so
            /// Kernel is the one ControlIF took at construction.
            /// </summary>
            public IKernel CreateDriverKernel(KernelToControlIFEventsDispatcher dispatcher)
            {
                IKernel kernel = new KernelFactory().CreateDriverKernel(dispatcher);
                Kernel = Kernel ?? kernel;
                return kernel;
            }
        }

        /// <summary>The stand-in (optionally reporting a state string) and a kernel kept online through its driver request.</summary>
        private sealed class Session : IDisposable
        {
            public readonly InstrumentServer Instrument = new InstrumentServer();
            public readonly Events Events = new Events();
            private readonly KernelToControlIFEventsDispatcher mDispatcher = new KernelToControlIFEventsDispatcher();

            /// <summary>
            /// Events are attached to the dispatcher before the kernel exists, so no early log or
            /// connection change is missed. The configuration is loaded before activation.
            /// </summary>
            public Session(string instrumentState = null)
            {
                Instrument.Start();
                string cfg = Host.ConfigurationFrom(Instrument);
                Instrument.ErrorState = instrumentState;
                mDispatcher.LogError += Events.OnLog;
                mDispatcher.SetDeviceConnectionState += Events.OnConnection;
                Kernel = new KernelFactory().CreateDriverKernel(mDispatcher);
                Kernel.DeserializeConfiguration(cfg);
                Kernel.DriverRequest(Host.ActivateRequest());
            }

            public IKernel Kernel { get; private set; }

            public string Status(string id)
            {
                return Value(Kernel.SerializeStatus(), id);
            }

            public void Until(Func<bool> condition, int seconds = 20)
            {
                ControlJobsTests.Until(condition, seconds);
            }

            /// <summary>
            /// The kernel is disposed before the dispatcher it raises events through and before the
            /// server it polls.
            /// </summary>
            public void Dispose()
            {
                Kernel.Dispose();
                mDispatcher.Dispose();
                Instrument.Dispose();
            }
        }
    }
}
