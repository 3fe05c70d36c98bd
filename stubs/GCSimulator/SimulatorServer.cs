// Stand-in for the GC simulator, the separate program that SimulatorClient remote-controls: it keeps the values
// set per module, setting and property, stores timetables, runs a run clock between start and stop, applies the
// timetable lines whose time has passed and makes data points from the elapsed run time.
namespace GCSimulator
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.ServiceModel;
    using Persistent.Drivers.Utilities.GCSimulator;

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public sealed class SimulatorServer : ISimulator
    {
        /// <summary>Seconds of run time between two data points.</summary>
        private const double mDataPeriod = 0.1;

        private readonly object mLock = new object();
        private readonly Dictionary<string, string> mValues = new Dictionary<string, string>();
        private readonly Dictionary<string, List<TimetableLine>> mTimetables = new Dictionary<string, List<TimetableLine>>();
        private readonly HashSet<TimetableLine> mAppliedLines = new HashSet<TimetableLine>();
        private readonly Dictionary<string, int> mDeliveredPoints = new Dictionary<string, int>();
        private readonly Stopwatch mClock = new Stopwatch();
        private double mRunDuration;

        /// <summary>
        /// Hosts a simulator for one instrument at the address SimulatorClient builds.
        /// </summary>
        public static ServiceHost Open(string instrumentName, string ipAddress = "localhost", string port = "38600")
        {
            ServiceHost host = new ServiceHost(new SimulatorServer());
            host.AddServiceEndpoint(typeof(ISimulator), new NetTcpBinding(SecurityMode.None),
                string.Format(CultureInfo.InvariantCulture, "net.tcp://{0}:{1}/GCSimulator/{2}", ipAddress, port, instrumentName));
            host.Open();
            return host;
        }

        private static string Key(params string[] parts)
        {
            return string.Join("/", parts);
        }

        /// <summary>Simulated seconds: the run clock, stopping at the end of the run.</summary>
        private double RunTime
        {
            get { return Math.Min(mClock.Elapsed.TotalSeconds, mRunDuration); }
        }

        /// <summary>Sets the values of the timetable lines whose time has passed, once per run.</summary>
        private void ApplyTimetables()
        {
            double now = RunTime;
            foreach (TimetableLine line in mTimetables.Values.SelectMany(l => l).Where(l => l.Time <= now).OrderBy(l => l.Time))
            {
                if (mAppliedLines.Add(line))
                {
                    mValues[Key(line.Zone, line.Setting, line.Property)] = line.Value;
                }
            }
        }

        public bool IsAlive()
        {
            return true;
        }

        public string GetValue(string moduleIdentifier, string settingIdentifier, string property)
        {
            lock (mLock)
            {
                ApplyTimetables();
                string value;
                mValues.TryGetValue(Key(moduleIdentifier, settingIdentifier, property), out value);
                return value;
            }
        }

        public void SetValue(string moduleIdentifier, string settingIdentifier, string property, string value)
        {
            lock (mLock)
            {
                mValues[Key(moduleIdentifier, settingIdentifier, property)] = value;
            }
        }

        public void SetTimetable(string moduleIdentifier, string settingIdentifier, IEnumerable<TimetableLine> lines)
        {
            lock (mLock)
            {
                mTimetables[Key(moduleIdentifier, settingIdentifier)] = lines.ToList();
            }
        }

        public IEnumerable<TimetableLine> GetTimetable(string moduleIdentifier, string settingIdentifier)
        {
            lock (mLock)
            {
                List<TimetableLine> lines;
                return mTimetables.TryGetValue(Key(moduleIdentifier, settingIdentifier), out lines) ? lines.ToArray() : new TimetableLine[0];
            }
        }

        /// <summary>
        /// Returns the points made since the last call for this setting: one per data period of run time, its
        /// value the setting's actual value.
        /// </summary>
        public IEnumerable<DataPoints> GetData(string moduleIdentifier, string settingIdentifier)
        {
            lock (mLock)
            {
                ApplyTimetables();
                string key = Key(moduleIdentifier, settingIdentifier);
                int delivered;
                mDeliveredPoints.TryGetValue(key, out delivered);
                int available = (int)(RunTime / mDataPeriod);
                string text;
                double value;
                mValues.TryGetValue(Key(moduleIdentifier, settingIdentifier, PropertyType.Actual.ToString()), out text);
                double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
                mDeliveredPoints[key] = Math.Max(delivered, available);
                return Enumerable.Range(delivered, Math.Max(0, available - delivered))
                    .Select(i => new DataPoints { XValue = i * mDataPeriod, YValue = value }).ToArray();
            }
        }

        public void StartRun(double runtimeInSeconds)
        {
            lock (mLock)
            {
                mRunDuration = runtimeInSeconds;
                mAppliedLines.Clear();
                mDeliveredPoints.Clear();
                mClock.Restart();
            }
        }

        public void StopRun()
        {
            lock (mLock)
            {
                mClock.Stop();
            }
        }

        public double ElapsedRuntime
        {
            get { lock (mLock) return mClock.Elapsed.TotalSeconds; }
        }

        public double Runtime
        {
            get { lock (mLock) return RunTime; }
        }
    }
}
