/*
 * Runs a GC simulator service on a free local port and talks to it through a SimulatorClient under
 * the name "FusionGC". xunit makes a new class instance for each test, so every test gets its own
 * host and client; Dispose disposes the client, then closes the host. The tests cover
 * culture-independent value text, a timetable read back, run timing before and after a stop, and
 * the exception raised once the host is gone.
 */
namespace FusionGC.Tests.Framework
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.ServiceModel;
    using System.Threading;
    using GCSimulator;
    using Persistent.Drivers.Utilities.GCSimulator;
    using Xunit;

    public sealed class SimulatorTests : IDisposable
    {
        /// <summary>
        /// Each instance takes its port from FreePort before the constructor opens the host on it.
        /// </summary>
        private readonly string mPort = FreePort();
        private readonly ServiceHost mHost;
        private readonly SimulatorClient mClient;

        public SimulatorTests()
        {
            // The host must be open under the same host name, port and simulator name that the
            // client is created with.
            mHost = SimulatorServer.Open("FusionGC", "localhost", mPort);
            mClient = new SimulatorClient("localhost", mPort, "FusionGC");
        }

        public void Dispose()
        {
            mClient.Dispose();
            mHost.Close();
        }

        private static string FreePort()
        {
            // Binding to port 0 lets the operating system pick a free port, which is read back
            // from the listener's endpoint and then released for the host to use.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port.ToString(CultureInfo.InvariantCulture);
        }

        [Fact]
        public void TypedValueRoundTripsInInvariantCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // French culture writes 85.5 as "85,5", so reading back "85.5" shows values travel as
            // invariant-culture text; the old culture is restored in finally.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
            try
            {
                Assert.True(mClient.IsAlive());
                mClient.SetValue("Module1", "Oven", PropertyType.SetPoint, 85.5);
                Assert.Equal("85.5", mClient.GetValue("Module1", "Oven", PropertyType.SetPoint));
                // The typed GetValue parses the same text back to the double 85.5.
                Assert.Equal(85.5, mClient.GetValue<double>("Module1", "Oven", PropertyType.SetPoint));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void TimetableReadsBackAndARunProducesDataUntilStopped()
        {
            var lines = new[]
            {
                new TimetableLine { Time = 0, Zone = "Module1", Setting = "Oven", Property = "Actual", Value = "40" },
                new TimetableLine { Time = 3600, Zone = "Module1", Setting = "Oven", Property = "SetPoint", Value = "200" },
            };
            // Two lines, at 0 and 3600 seconds, are stored for one zone and setting, and their
            // times must read back in that order.
            mClient.SetTimetable("Module1", "Oven", lines);
            Assert.Equal(new[] { 0.0, 3600.0 }, mClient.GetTimetable("Module1", "Oven").Select(l => l.Time));

            mClient.StartRun(60);
            Thread.Sleep(300);
            double elapsed = mClient.GetElapsedRuntimeInSeconds();
            // After a 300 ms sleep, the elapsed runtime must exceed 0.2 s, which leaves a 100 ms
            // margin for timing.
            Assert.True(elapsed > 0.2);
            Assert.True(mClient.GetRuntimeInSeconds() > 0.2);
            var points = mClient.GetData("Module1", "Oven").ToList();
            Assert.NotEmpty(points);

            mClient.StopRun();
            double stopped = mClient.GetElapsedRuntimeInSeconds();
            // Stopping never lowers the elapsed runtime below the value read just before the stop.
            Assert.True(stopped >= elapsed);
            Thread.Sleep(200);
            // Exact equality 200 ms after the stop shows the elapsed runtime is frozen once the
            // run has stopped.
            Assert.Equal(stopped, mClient.GetElapsedRuntimeInSeconds());
        }

        [Fact]
        public void CallWithNoServerAnsweringRaisesSimulatorException()
        {
            Assert.True(mClient.IsAlive());
            // Once the host is closed, nothing answers, and Assert.Throws requires exactly
            // SimulatorException, not a derived type.
            mHost.Close();
            Assert.Throws<SimulatorException>(() => mClient.GetValue<double>("Module1", "Oven", PropertyType.SetPoint));
        }
    }
}
