using System.Collections.Generic;
using System.ServiceModel;

namespace Persistent.Drivers.Utilities.GCSimulator
{
    /// <summary>
    /// Service contract of the GC simulator, reached by SimulatorClient over net.tcp.
    /// </summary>
    [ServiceContract]
    public interface ISimulator
    {
        [OperationContract]
        bool IsAlive();

        /// <summary>
        /// Returns the value of a property of a module's setting, as invariant-culture text.
        /// </summary>
        [OperationContract]
        string GetValue(string moduleIdentifier, string settingIdentifier, string property);

        [OperationContract]
        void SetValue(string moduleIdentifier, string settingIdentifier, string property, string value);

        [OperationContract]
        void SetTimetable(string moduleIdentifier, string settingIdentifier, IEnumerable<TimetableLine> lines);

        [OperationContract]
        IEnumerable<TimetableLine> GetTimetable(string moduleIdentifier, string settingIdentifier);

        [OperationContract]
        IEnumerable<DataPoints> GetData(string moduleIdentifier, string settingIdentifier);

        /// <summary>
        /// Starts a simulated run lasting runtimeInSeconds.
        /// </summary>
        [OperationContract]
        void StartRun(double runtimeInSeconds);

        [OperationContract]
        void StopRun();

        /// <summary>
        /// Gets the wall-clock seconds since the run started.
        /// </summary>
        double ElapsedRuntime { [OperationContract] get; }

        /// <summary>
        /// Gets the simulated seconds since the run started.
        /// </summary>
        double Runtime { [OperationContract] get; }
    }
}
