// Stand-in for the instrument, a two-module micro GC that cannot be had here: a small HTTP/1.1 server on 127.0.0.1
// (port 80, where the driver always connects) that answers the driver's requests as the driver parses them.
// What the driver writes (!put) is what it reads back; status and run data follow the run clock. Its licence is
// well formed but its signature never matches, so the driver's licence check always refuses.
namespace InstrumentStandIn
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Json;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;

    /// <summary>The instrument stand-in; run it as a program or Start/Stop it in-process.</summary>
    public class InstrumentServer : IDisposable
    {
        /// <summary>The port the driver always uses.</summary>
        public const int DefaultPort = 80;

        /// <summary>The state strings the driver reads.</summary>
        public const string Ready = "public:ready", LoadingMethod = "public:loading-method", MethodRunning = "public:method-running";

        private const string Method = "/methods/userMethods/EZChromMethod";

        /// <summary>Signature that is not lowercase hex, so it equals no computed digest.</summary>
        private const string Licence = "{\"token\":\"{\\\"instrumentSerialNumber\\\":\\\"SN0001\\\"}\",\"signature\":\"never-valid\"}";

        private const string ModuleLimits = "{\"moduleA\":{\"devices\":{\"columnHeater\":{\"maxSetpoint\":180,\"maxRampRatePerSecond\":10,\"delta\":1}," +
            "\"injectorDieHeater\":{\"delta\":10},\"carrierVSO\":{\"delta\":5}},\"flowStates\":{\"valueNames\":{\"inject\":{\"durationLimit\":1000}}}}}";

        /// <summary>Installed modules with their sample inlet (0 front), injector type (3 backflush) and detector type (3 TCD2).</summary>
        private static readonly string[] Modules = { "A", "B" };
        private static readonly int[] Inlets = { 0, 1 }, Injectors = { 0, 3 }, Detectors = { 0, 3 };

        /// <summary>Peaks of the run data: position as a share of the collect time, and height.</summary>
        private static readonly double[] PeakAt = { 0.25, 0.5, 0.75 }, PeakHeight = { 40000, 100000, 60000 };

        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        private readonly object mLock = new object();
        private readonly Dictionary<string, string> mFixed = new Dictionary<string, string>();
        private readonly Dictionary<string, string> mStore = new Dictionary<string, string>();
        private readonly Dictionary<string, int> mFaults = new Dictionary<string, int>();
        private readonly List<string> mRequests = new List<string>();
        private readonly List<TcpClient> mClients = new List<TcpClient>();
        private readonly double[] mRunRates = new double[Modules.Length], mRunTimes = new double[Modules.Length];
        private readonly bool[] mRunDisabled = new bool[Modules.Length];
        private TcpListener mListener;
        private int mRunNumber;
        private string mRunPath = string.Empty;
        private DateTime mRunStart, mRunEnd, mLoadingEnd;

        /// <summary>Builds the stand-in with its identity, configuration and the instrument's method defaults.</summary>
        public InstrumentServer(int port = DefaultPort)
        {
            Port = port;
            const string system = "/system/systemInfo/";
            mFixed[system + "systemSerialNumber"] = "\"SN0001\"";
            mFixed[system + "systemPartNumber"] = "\"PN-0001\"";
            mFixed[system + "systemSpec/numberOfModules"] = (Modules.Length - 1).ToString(Inv);
            mFixed[system + "systemSpec/sampleConditioner"] = "1";
            mFixed[system + "systemSpec/ioBoard"] = "0";
            mFixed["/utilities/moduleConfigurations"] = ModuleLimits;
            mFixed["/methods/systemMethods/modelMethod"] = "{}";
            mFixed["/userData/openlab-fusion.license"] = Licence;
            mStore[Method + "/sampling/sampleDurations/0"] = "15";
            mStore[Method + "/sampling/sampleDurations/1"] = "15";
            mStore[Method + "/sampling/continuousMode"] = "false";
            mStore[Method + "/sampling/sampleInletHeater/profile"] = "100";
            mStore[Method + "/accessories/sampleConditioner/heaterIsOn"] = "true";
            mStore[Method + "/accessories/sampleConditioner/purgeFlowRate"] = "high";
            mStore[Method + "/accessories/sampleConditioner/purgeTime"] = "0";
            for (int i = 0; i < Modules.Length; i++)
            {
                string module = "/system/modules/module" + Modules[i];
                mFixed[module + "/eepromCache/modulePartNumber"] = "\"PN-0001-" + Modules[i] + "\"";
                mFixed[module + "/eepromCache/moduleSerialNumber"] = "\"SN0001-" + Modules[i] + "\"";
                mFixed[module + "/moduleInfo/moduleSpecText/column"] = "\"Column " + Modules[i] + ", 10 m\"";
                mFixed[module + "/moduleInfo/moduleSpec/injector"] = Injectors[i].ToString(Inv);
                mFixed[module + "/moduleInfo/moduleSpec/detector"] = Detectors[i].ToString(Inv);
                mFixed[system + "systemSpec/slots/" + i + "/sampleInlet"] = Inlets[i].ToString(Inv);
                string method = Method + "/modules/module" + Modules[i];
                mStore[method + "/isDisabled"] = "false";
                mStore[method + "/devices/injectorDieHeater/profile"] = "90";
                mStore[method + "/flowManagerHoldTimes/inject"] = "0.03";
                mStore[method + "/flowManagerHoldTimes/preColumnForeflushPass"] = "2";
                mStore[method + "/devices/carrierVSO/profile"] = "30";
                mStore[method + "/devices/columnHeater/profile"] = "[{\"value\":50,\"rate\":0,\"holdTime\":20}]";
                mStore[method + "/devices/tcd/dataRate"] = Detectors[i] == 3 ? "\"200Hz\"" : "\"110Hz\"";
                mStore[method + "/devices/tcd/sensitivity"] = "\"standard\"";
                mStore[method + "/devices/tcd/collectTime"] = "21";
            }
        }

        /// <summary>Gets the TCP port.</summary>
        public int Port { get; private set; }

        /// <summary>Gets or sets a state string (e.g. "public:error-carrier-gas-pressure") reported instead of the own state; null for none.</summary>
        public string ErrorState { get; set; }

        /// <summary>Gets the requests received so far (path without "/v1", "?" and the decoded query).</summary>
        public string[] Requests
        {
            get { lock (mLock) { return mRequests.ToArray(); } }
        }

        /// <summary>Program entry: mono InstrumentStandIn.exe [port]; Enter or SIGTERM stops it.</summary>
        public static void Main(string[] args)
        {
            using (InstrumentServer server = new InstrumentServer(args.Length > 0 ? int.Parse(args[0], Inv) : DefaultPort))
            {
                server.Start();
                Console.WriteLine("Instrument stand-in listening on http://127.0.0.1:{0}/ (Enter or SIGTERM stops it)", server.Port);
                if (Console.ReadLine() == null)
                {
                    Thread.Sleep(Timeout.Infinite);
                }
            }
        }

        /// <summary>Makes every path ending in pathEnd (without "/v1" and query) answer with the given HTTP status.</summary>
        public void SetFault(string pathEnd, int statusCode)
        {
            lock (mLock) { mFaults[pathEnd] = statusCode; }
        }

        /// <summary>Removes all faults.</summary>
        public void ClearFaults()
        {
            lock (mLock) { mFaults.Clear(); }
        }

        /// <summary>Sets the body a read of path (without "/v1") answers, as a !put would.</summary>
        public void SetValue(string path, string body)
        {
            lock (mLock) { mStore[path] = body; }
        }

        /// <summary>Gets the body a read of path (without "/v1") answers from the store or the fixed values; null if none.</summary>
        public string GetValue(string path)
        {
            string value;
            lock (mLock) { return mStore.TryGetValue(path, out value) || mFixed.TryGetValue(path, out value) ? value : null; }
        }

        /// <summary>Starts listening on 127.0.0.1.</summary>
        public void Start()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, Port);
            listener.Start();
            mListener = listener;
            new Thread(() => Accept(listener)) { IsBackground = true, Name = "InstrumentStandIn" }.Start();
        }

        /// <summary>Stops listening and closes open connections.</summary>
        public void Stop()
        {
            if (mListener == null)
            {
                return;
            }

            mListener.Stop();
            mListener = null;
            lock (mClients)
            {
                mClients.ForEach(c => c.Close());
                mClients.Clear();
            }
        }

        public void Dispose()
        {
            Stop();
        }

        private static double Number(string text)
        {
            return double.Parse(Regex.Match(text, @"-?[\d.]+").Value, Inv);
        }

        /// <summary>Column temperature of a program (rows of value, rate from the previous row, hold) after t seconds.</summary>
        private static double ProgramTemperature(string json, double t)
        {
            Row[] rows = (Row[])new DataContractJsonSerializer(typeof(Row[])).ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(json)));
            double temperature = rows[0].Value;
            t -= rows[0].HoldTime;
            for (int k = 1; k < rows.Length && t > 0; k++)
            {
                double ramp = rows[k].Rate > 0 ? Math.Abs(rows[k].Value - temperature) / rows[k].Rate : 0;
                if (t < ramp)
                {
                    return temperature + (Math.Sign(rows[k].Value - temperature) * rows[k].Rate * t);
                }

                temperature = rows[k].Value;
                t -= ramp + rows[k].HoldTime;
            }

            return temperature;
        }

        private void Accept(TcpListener listener)
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    lock (mClients) { mClients.Add(client); }
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
            {
            }
        }

        /// <summary>Reads requests on one connection (HTTP/1.1, keep-alive) and answers each.</summary>
        private void Serve(TcpClient client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // The request method in request[0] is never read, so a HEAD request gets the
                    // same answer and body as a GET would. Under HTTP/1.1, a response to HEAD
                    // carries no body.
                    string[] request = line.Split(' ');
                    if (request.Length < 2)
                    {
                        continue;
                    }

                    bool close = request.Length > 2 && request[2] == "HTTP/1.0";
                    int length = 0;
                    // An Expect: 100-continue header gets no interim 100 Continue reply here, as
                    // an HTTP/1.1 server would send, so a client that sends that header holds back
                    // its body until its own wait runs out.
                    for (string header; !string.IsNullOrEmpty(header = reader.ReadLine());)
                    {
                        if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                        {
                            length = int.Parse(header.Substring(15).Trim(), Inv);
                        }
                        else if (header.StartsWith("Connection:", StringComparison.OrdinalIgnoreCase))
                        {
                            close = header.IndexOf("close", StringComparison.OrdinalIgnoreCase) >= 0;
                        }
                    }

                    // Only Content-Length sizes the request body. A Transfer-Encoding: chunked
                    // body is left unread, and its chunk lines are then read as if they began the
                    // next request. HTTP/1.1 lets a client send a chunked body.
                    reader.ReadBlock(new char[length], 0, length);
                    string body;
                    int status;
                    try
                    {
                        status = Answer(request[1], DateTime.UtcNow, out body);
                    }
                    catch (Exception e)
                    {
                        status = 500;
                        body = "\"error: " + e.Message + "\"";
                    }

                    byte[] content = Encoding.UTF8.GetBytes(body);
                    byte[] head = Encoding.ASCII.GetBytes(string.Format(Inv,
                        "HTTP/1.1 {0} {1}\r\nContent-Type: application/json\r\nContent-Length: {2}\r\nConnection: {3}\r\n\r\n",
                        status, status == 200 ? "OK" : status == 404 ? "Not Found" : "Error", content.Length, close ? "close" : "keep-alive"));
                    stream.Write(head, 0, head.Length);
                    stream.Write(content, 0, content.Length);
                    if (close)
                    {
                        break;
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is SocketException)
            {
            }
            finally
            {
                client.Close();
                lock (mClients) { mClients.Remove(client); }
            }
        }

        /// <summary>Answers one request target; returns the HTTP status.</summary>
        private int Answer(string target, DateTime now, out string body)
        {
            int mark = target.IndexOf('?');
            string path = Uri.UnescapeDataString(mark < 0 ? target : target.Substring(0, mark));
            string query = mark < 0 ? string.Empty : Uri.UnescapeDataString(target.Substring(mark + 1));
            if (path.StartsWith("/v1/", StringComparison.Ordinal))
            {
                path = path.Substring(3);
            }

            lock (mLock)
            {
                mRequests.Add(mark < 0 ? path : path + "?" + query);
                foreach (KeyValuePair<string, int> fault in mFaults.Where(f => path.EndsWith(f.Key, StringComparison.Ordinal)))
                {
                    body = "\"fault\"";
                    return fault.Value;
                }

                body = Route(path, query, now);
                if (body == null)
                {
                    body = "\"not found\"";
                    return 404;
                }

                return 200;
            }
        }

        private string Route(string path, string query, DateTime now)
        {
            string value;
            if (path.EndsWith("!put", StringComparison.Ordinal))
            {
                return mStore[path.Substring(0, path.Length - 4)] = query;
            }

            if (mStore.TryGetValue(path, out value) || mFixed.TryGetValue(path, out value))
            {
                return value;
            }

            const string manager = "/scm/sessions/system-manager";
            switch (path)
            {
                case manager + "/publicConfiguration":
                    return "[\"" + (ErrorState ?? (now < mRunEnd ? MethodRunning : now < mLoadingEnd ? LoadingMethod : Ready)) + "\"]";
                case manager + "/$public/workingDataLocation":
                    return "\"" + (mRunNumber > 0 ? "/v1" + mRunPath : string.Empty) + "\"";
                case manager + "!cmd.loadMethod":
                    mLoadingEnd = now.AddSeconds(1);
                    return "\"ok\"";
                case manager + "!cmd.run":
                    return StartRun(now);
                case manager + "!cmd.abort":
                    mRunEnd = now < mRunEnd ? now : mRunEnd;
                    return "\"ok\"";
                case "/scm/sessions/systemModule:sampleInletHeater/$public/setpoint":
                case "/scm/sessions/systemModule:sampleInletHeater/$public/value":
                    string inlet = mStore[Method + "/sampling/sampleInletHeater/profile"];
                    return inlet.Contains("off") ? (path.EndsWith("setpoint", StringComparison.Ordinal) ? "-1" : "25") : inlet;
            }

            Match match = Regex.Match(path, @"^/scm/sessions/module([A-D]):(\w+)/\$public/(value|setpoint)$");
            int i = match.Success ? Array.IndexOf(Modules, match.Groups[1].Value) : -1;
            if (i >= 0)
            {
                return ModuleStatus(i, match.Groups[2].Value, match.Groups[3].Value == "value", now);
            }

            match = Regex.Match(path, @"^(/.*)/detectors/module([A-D]):tcd/values$");
            i = match.Success ? Array.IndexOf(Modules, match.Groups[2].Value) : -1;
            return i >= 0 && mRunNumber > 0 && match.Groups[1].Value == mRunPath ? RunData(i, now) : null;
        }

        /// <summary>Status values: set points follow the method store; actual values equal them, the column following its program during a run.</summary>
        private string ModuleStatus(int i, string device, bool actual, DateTime now)
        {
            string method = Method + "/modules/module" + Modules[i] + "/devices/";
            switch (device)
            {
                case "injectorDieHeater":
                case "carrierVSO":
                    return Number(mStore[method + device + "/profile"]).ToString(Inv);
                case "columnHeater":
                    double elapsed = actual && now < mRunEnd ? (now - mRunStart).TotalSeconds : 0;
                    return ProgramTemperature(mStore[method + "columnHeater/profile"], elapsed).ToString(Inv);
                case "tcdHeater":
                    return "80";
                case "externalColumnHeater":
                    return "40";
                case "flowManifoldHeater":
                    return "60";
            }

            return null;
        }

        /// <summary>Starts a run of the stored method at a new data location.</summary>
        private string StartRun(DateTime now)
        {
            if (ErrorState != null || now < mRunEnd)
            {
                return "\"error: not ready to run\"";
            }

            double longest = 0;
            for (int i = 0; i < Modules.Length; i++)
            {
                string method = Method + "/modules/module" + Modules[i];
                mRunDisabled[i] = mStore[method + "/isDisabled"].Contains("true");
                mRunRates[i] = Number(mStore[method + "/devices/tcd/dataRate"]);
                mRunTimes[i] = Number(mStore[method + "/devices/tcd/collectTime"]);
                longest = mRunDisabled[i] ? longest : Math.Max(longest, mRunTimes[i]);
            }

            mRunNumber++;
            mRunPath = "/data/working/run" + mRunNumber;
            mRunStart = now;
            mRunEnd = now.AddSeconds(longest);
            return "{\"workingDataLocation\":\"/v1" + mRunPath + "\",\"FinalDataLocation\":\"/v1/data/final/run" + mRunNumber + "\"}";
        }

        /// <summary>All points of module i since the run start: a baseline plus three peaks, at the downloaded rate.</summary>
        private string RunData(int i, DateTime now)
        {
            double elapsed = ((now < mRunEnd ? now : mRunEnd) - mRunStart).TotalSeconds;
            int count = mRunDisabled[i] ? 0 : (int)(mRunRates[i] * Math.Min(elapsed, mRunTimes[i]));
            StringBuilder text = new StringBuilder("[");
            for (int n = 0; n < count; n++)
            {
                double t = n / mRunRates[i], signal = 1000;
                for (int p = 0; p < PeakAt.Length; p++)
                {
                    double d = (t - (PeakAt[p] * mRunTimes[i])) / 0.2;
                    signal += PeakHeight[p] * (i + 1) * Math.Exp(-d * d / 2);
                }

                text.Append(n == 0 ? string.Empty : ",").Append(((int)signal).ToString(Inv));
            }

            return text.Append(']').ToString();
        }

        /// <summary>One row of a column temperature program.</summary>
        [DataContract]
        internal class Row
        {
            [DataMember(Name = "value")]
            public double Value;

            [DataMember(Name = "rate")]
            public double Rate;

            [DataMember(Name = "holdTime")]
            public double HoldTime;
        }
    }
}
