/*
 * Drives the kernel's run jobs against a local InstrumentServer in three tests. One stores a
 * method on the instrument and reads it back; another covers the offline path, where download and
 * upload only log; the third runs fully, compares the chromatogram and aux data with the server's,
 * and then aborts from several run states. Session owns the server, the event dispatcher and a
 * kernel brought online by its own activate request, and records the log and run-state events that
 * kernel raises. Until polls a condition because downloads, run states and data are reported
 * later.
 */
namespace FusionGC.Tests.Jobs
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Net;
    using System.Threading;
    using Agilent.RapidControl.DataInterfaces;
    using Agilent.RapidControl.Types;
    using InstrumentStandIn;
    using Nortadex.Drivers.FusionGC.BusinessObjects;
    using Nortadex.Drivers.FusionGC.Control;
    using Nortadex.Drivers.FusionGC.RC.Net.Control;
    using Nortadex.Drivers.FusionGC.RC.Net.Method;
    using Nortadex.Drivers.FusionGC.Resource;
    using Persistent.Drivers.Libraries.RCnet.Notification;
    using Persistent.Drivers.Parameters;
    using Xunit;

    /// <summary>The run jobs behind the licence check, on a kernel kept online through its own driver request.</summary>
    public class RunJobsTests
    {
        /// <summary>
        /// Prefix of the per-module paths on the instrument. The module letter and the device path
        /// are appended to it.
        /// </summary>
        private const string Module = "/methods/userMethods/EZChromMethod/modules/module";

        [Fact]
        public void DownloadStoresTheMethodOnTheInstrumentAndUploadReturnsIt()
        {
            using (var s = new Session())
            {
                s.Kernel.DownloadMethodSettings(s.Method, true);

                // ShortMethod's programs arrive as JSON profiles. A's profile starts at 60 with a
                // hold of 1, and B's starts at 70 with a hold of 5.
                Assert.Matches("^\\[{\"value\":60,.*\"holdTime\":1}]$", s.Instrument.GetValue(Module + "A/devices/columnHeater/profile"));
                Assert.Matches("^\\[{\"value\":70,.*\"holdTime\":5}]$", s.Instrument.GetValue(Module + "B/devices/columnHeater/profile"));
                Assert.Equal("\"27.5Hz\"", s.Instrument.GetValue(Module + "A/devices/tcd/dataRate"));
                Assert.Equal("\"50Hz\"", s.Instrument.GetValue(Module + "B/devices/tcd/dataRate"));
                // B's injector temperature is 80 + 1, stored as a bare number.
                Assert.Equal("81", s.Instrument.GetValue(Module + "B/devices/injectorDieHeater/profile"));
                Assert.Equal("6", s.Instrument.GetValue(Module + "B/devices/tcd/collectTime"));
                // Requests containing "!" are commands. The last of them loads the method from the
                // location just written.
                Assert.EndsWith("!cmd.loadMethod?methodLocation=/v1/methods/userMethods/EZChromMethod", s.Instrument.Requests.Last(r => r.Contains("!")));
                // The download's log entry may arrive later, so the test waits for it.
                Until(() => s.Logged(Resources.MethodDownloaded));

                string uploaded;
                s.Kernel.UploadMethodSettings(out uploaded);
                // Upload returns the downloaded method string unchanged.
                Assert.Equal(s.Method, uploaded);
            }
        }

        [Fact]
        public void OfflineDownloadAndUploadOnlyLog()
        {
            using (var instrument = new InstrumentServer())
            {
                instrument.Start();
                string cfg = Host.ConfigurationFrom(instrument);
                var logs = new List<string>();
                using (var control = new ControlIF())
                {
                    // Each entry is the code plus the invariant text. The list is locked both here
                    // and where Until reads it.
                    control.LogError += (code, display, invariant) => { lock (logs) { logs.Add(code + " " + invariant); } };
                    control.SetConfigSettings(cfg);
                    control.InitializeDevice();
                    // The requests are counted before the download, so an unchanged count
                    // afterwards shows that download and upload sent nothing.
                    int requests = instrument.Requests.Length;

                    control.DownloadSettings(ShortMethod(cfg), new DownloadInfo());
                    string uploaded;
                    control.UploadSettings(out uploaded);

                    // After the refused licence the kernel is offline: a warning, an error and no requests.
                    Until(() => { lock (logs) { return logs.Count == 3; } });
                    // The first of the three entries is not checked. The second comes from the
                    // download and the third from the upload.
                    Assert.Equal("Warning " + Resources.FailedToApplyMethodSettings, logs[1]);
                    Assert.Equal("Error " + Resources.FailedToReceiveMethodSettins, logs[2]);
                    Assert.Equal(string.Empty, uploaded);
                    Assert.Equal(requests, instrument.Requests.Length);
                }
            }
        }

        [Fact]
        public void RunCollectsBothModulesUntilBothAreCompleteAndEveryAbortTellsTheInstrument()
        {
            using (var s = new Session())
            {
                s.Kernel.DownloadMethodSettings(s.Method, true);
                s.Kernel.InitializeDeviceForRun();
                Until(s.Kernel.IsDeviceInitializedForRun);
                Until(s.Kernel.IsDeviceReadyForRun);
                s.Kernel.StartRun();

                var chrom = new[] { new List<double>(), new List<double>() };
                var aux = new[] { new List<double>(), new List<double>() };
                var chromEnd = new bool[2];
                var auxEnd = new bool[2];
                bool onlyAComplete = false;
                Until(() =>
                {
                    for (int n = 1; n <= 2; n++)
                    {
                        double[] time, data;
                        string name;
                        // Trace numbers are 1-based. The appended chunks must match the server's
                        // array in order, so each call has to return only new points.
                        s.Kernel.GetChromeTraceData(n, out time, out data, out chromEnd[n - 1]);
                        chrom[n - 1].AddRange(data);
                        // End-of-data markers are dropped, leaving only measured values.
                        aux[n - 1].AddRange(s.Kernel.GetAuxTraceData(n, out name, out auxEnd[n - 1]).Where(p => !p.EndOfData).Select(p => p.Value));
                    }

                    // A's program is 1 s at 27.5 Hz, so a count of at least 27.5 (that is, 28
                    // points) means A's data is all in. The flag records that this happened while
                    // A's end of data was still unreported.
                    onlyAComplete |= chrom[0].Count >= 27.5 && !chromEnd[0];
                    // The loop ends only when the kernel reports the run complete and every
                    // chromatogram and aux trace has signalled its end.
                    return s.Kernel.IsDeviceRunComplete() && chromEnd.All(e => e) && auxEnd.All(e => e);
                }, 30);
                s.Kernel.AcquisitionIsComplete();

                // A (1 s at 27.5 Hz) is complete long before B (5 s at 50 Hz, from the TCD2 table): no end of data until both are.
                Assert.True(onlyAComplete);
                // A separate worker, given the same configuration and method, supplies SampleFreq
                // and RunTime. Their product per module is the lower bound on the points
                // collected.
                var worker = new ProcessIF();
                worker.SetConfigSettings(s.Config);
                worker.SetMethodSettings(s.Method);
                for (int i = 0; i < 2; i++)
                {
                    IRCChromTraceRunInfo info;
                    worker.GetChromTraceRunInfo(i + 1, out info);
                    Assert.True(chrom[i].Count >= info.SampleFreq * info.RunTime);
                    // The collected data must equal the start of the server's array for that
                    // module, with no point lost, repeated or out of order.
                    Assert.Equal(Points("AB"[i]).Take(chrom[i].Count), chrom[i]);
                    Assert.NotEmpty(aux[i]);
                    // Every aux value equals the module's program temperature: 60 for A (i = 0)
                    // and 70 for B (i = 1).
                    Assert.All(aux[i], v => Assert.Equal(60 + (10 * i), v));
                }

                // When the run is over, the recorded run states end with PreRun, Run, Idle.
                Until(() => s.RunStates(EDeviceRunStates.PreRun, EDeviceRunStates.Run, EDeviceRunStates.Idle));
                Assert.True(s.Logged(Resources.RunStartedOnInstrument));

                // Idle and a started PreRun send E48, a PreRun before the start does not; Running sends it too.
                Func<int> aborts = () => s.Instrument.Requests.Count(r => r.EndsWith("!cmd.abort", StringComparison.Ordinal));
                int sent = aborts();
                // From Idle, one more abort request is sent.
                s.Kernel.AbortRun();
                Assert.Equal(++sent, aborts());
                // After InitializeDeviceForRun without StartRun, abort sends nothing and the run
                // counts as complete.
                s.Kernel.InitializeDeviceForRun();
                s.Kernel.AbortRun();
                Assert.Equal(sent, aborts());
                Assert.True(s.Kernel.IsDeviceRunComplete());
                s.Kernel.InitializeDeviceForRun();
                Until(s.Kernel.IsDeviceReadyForRun);
                // Aborting right after StartRun, without waiting for any run state, sends one
                // request.
                s.Kernel.StartRun();
                s.Kernel.AbortRun();
                Assert.Equal(++sent, aborts());
                Assert.True(s.Kernel.IsDeviceRunComplete());

                s.Kernel.InitializeDeviceForRun();
                Until(s.Kernel.IsDeviceReadyForRun);
                s.Kernel.StartRun();
                // Aborting once the Run state has been recorded also sends one request.
                Until(() => s.RunStates(EDeviceRunStates.PreRun, EDeviceRunStates.Run));
                s.Kernel.AbortRun();
                Assert.Equal(++sent, aborts());
                Assert.True(s.Kernel.IsDeviceRunComplete());
            }
        }

        /// <summary>
        /// Polls every 200 ms and fails with "timed out" once the deadline passes, 30 s by default.
        /// The condition is checked before the deadline, so a condition that turns true on the last
        /// poll still passes.
        /// </summary>
        private static void Until(Func<bool> condition, int seconds = 30)
        {
            DateTime deadline = DateTime.UtcNow.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < deadline, "timed out");
                Thread.Sleep(200);
            }
        }

        /// <summary>Programs of 1 s at 60 °C (A, TCD1) and 5 s at 70 °C (B, TCD2), the lowest data rates, injectors at 80 and 81 °C.</summary>
        private static string ShortMethod(string cfg)
        {
            var configuration = new ConfigurationParameters();
            DeserializationErrorCollection errors;
            Assert.True(configuration.Deserialize(cfg, out errors));
            var method = new MethodParameters(configuration);
            method.ConfigurationChanged();
            for (int i = 0; i < 2; i++)
            {
                // For i = 0 this gives value 60 and hold 1; for i = 1 it gives value 70 and hold
                // 5. Rate 0 is used in each single-row program.
                ModuleMethodParameters.SetRampTimeProgramInJsonForm(method.ModuleParameters[i].ColumnTemperatureProgram,
                    "[{\"value\":" + (60 + (10 * i)) + ",\"rate\":0,\"holdTime\":" + (1 + (4 * i)) + "}]");
                method.ModuleParameters[i].InjectorTemperature.Value = 80 + i;
            }

            method.ModuleParameters[0].TCDDataRate1.ValueAsEnum = DataRate.TwentySevenAndHalf;
            method.ModuleParameters[1].TCDDataRate2.ValueAsEnum = DataRateTCD2.Fifty;
            return method.Serialize();
        }

        /// <summary>The stand-in's whole data array of a module for the first run.</summary>
        private static double[] Points(char module)
        {
            using (var web = new WebClient())
            {
                string json = web.DownloadString("http://127.0.0.1/v1/data/working/run1/detectors/module" + module + ":tcd/values");
                // The reply is a flat JSON array of numbers. The brackets are trimmed, the text is
                // split on commas, and each value is parsed with the invariant culture so a period
                // is the decimal separator under any locale.
                return json.Trim('[', ']').Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            }
        }

        /// <summary>
        /// Asks for a full download rather than download-only.
        /// </summary>
        private sealed class DownloadInfo : IRCDownloadInfo
        {
            public bool DownloadOnly
            {
                get { return false; }
            }
        }

        /// <summary>The stand-in and a kernel kept online through its own driver request, with the host events it raised.</summary>
        private sealed class Session : IDisposable
        {
            public readonly InstrumentServer Instrument = new InstrumentServer();
            private readonly List<string> mLogs = new List<string>();
            private readonly List<EDeviceRunStates> mRunStates = new List<EDeviceRunStates>();
            private readonly KernelToControlIFEventsDispatcher mEvents = new KernelToControlIFEventsDispatcher();

            /// <summary>
            /// The handlers are attached before the kernel is created on the dispatcher. This way,
            /// events raised while the kernel takes the configuration and the activate request are
            /// recorded too.
            /// </summary>
            public Session()
            {
                Instrument.Start();
                Config = Host.ConfigurationFrom(Instrument);
                Method = ShortMethod(Config);
                mEvents.LogError += (code, display, invariant) => { lock (mLogs) { mLogs.Add(invariant); } };
                mEvents.SetDeviceRunState += state => { lock (mRunStates) { mRunStates.Add(state); } };
                Kernel = new KernelFactory().CreateDriverKernel(mEvents);
                Kernel.DeserializeConfiguration(Config);
                Kernel.DriverRequest(Host.ActivateRequest());
            }

            public IKernel Kernel { get; private set; }

            public string Config { get; private set; }

            public string Method { get; private set; }

            public bool Logged(string text)
            {
                lock (mLogs) { return mLogs.Contains(text); }
            }

            /// <summary>Whether the run states raised so far end with the given ones.</summary>
            public bool RunStates(params EDeviceRunStates[] last)
            {
                // Skip with a negative count skips nothing. If fewer states were recorded than
                // asked for, the lengths differ and the result is false.
                lock (mRunStates) { return mRunStates.Skip(mRunStates.Count - last.Length).SequenceEqual(last); }
            }

            public void Dispose()
            {
                // The kernel was created on the dispatcher and talks to the server, so it is
                // disposed before both.
                Kernel.Dispose();
                mEvents.Dispose();
                Instrument.Dispose();
            }
        }
    }
}
