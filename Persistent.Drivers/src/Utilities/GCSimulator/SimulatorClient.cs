using System;
using System.Collections.Generic;
using System.Globalization;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Persistent.Drivers.Utilities.GCSimulator
{
    /// <summary>
    /// This class is the client of the class SimulatorServer, in which the simulator can be remotely handled.
    /// </summary>
    public sealed class SimulatorClient : IDisposable
    {
        /// <summary>Port to access the simulator</summary>
        private const string mDefaultPort = "38600";

        /// <summary>IP address to access the simulator</summary>
        private const string mDefaultIp = "localhost";

        /// <summary>Channel factory to connect with the service</summary>
        private ChannelFactory<ISimulator> mChannelFactory;

        /// <summary>Client channel of the service</summary>
        private ISimulator mSimulator;

        /// <summary>Synchronization object to the simulator</summary>
        private object mSimulatorLock;

        /// <summary>
        /// Initializes the class with the localhost and default port.
        /// This constructor needs the Simulator running on the local machine.
        /// </summary>
        /// <param name="instrumentName">ID of the device</param>
        public SimulatorClient(string instrumentName)
            : this(mDefaultIp, mDefaultPort, instrumentName)
        {
        }

        /// <summary>
        /// Initializes the class using the default port.
        /// </summary>
        /// <param name="instrumentName">ID of the device</param> 
        /// <param name="ipAddress">IP of the simulator</param>
        public SimulatorClient(string instrumentName, string ipAddress)
            : this(ipAddress, mDefaultPort, instrumentName)
        {
        }

        /// <summary>
        /// Initializes the class.
        /// </summary>
        /// <param name="instrumentName">ID of the device</param> 
        /// <param name="ipAddress">IP of the simulator</param>
        /// <param name="port">Service port</param>
        public SimulatorClient(string ipAddress, string port, string instrumentName)
        {
            string serviceName = string.Format(CultureInfo.InvariantCulture, "net.tcp://{0}:{1}/GCSimulator/{2}", ipAddress, port, instrumentName);
            // Transport security is turned off, so the client and the server must use the same
            // setting.
            NetTcpBinding binding = new NetTcpBinding(SecurityMode.None);
            // Only this constructor creates a factory; with an injected simulator the factory
            // stays null, and Dispose checks for that.
            mChannelFactory = new ChannelFactory<ISimulator>(binding, serviceName);           
            mSimulator = mChannelFactory.CreateChannel();
            mSimulatorLock = new object();
        }

        /// <summary>
        /// Initializes the class using a simulator.
        /// </summary>
        internal SimulatorClient(ISimulator simulator)
        {
            // An injected simulator is used as it is, and Dispose does not close it.
            mSimulator = simulator;
            mSimulatorLock = new object();
        }

        /// <summary>
        /// Determines if the SimulatorServer is alive or not.
        /// </summary>
        /// <returns>True if it is running, false otherwise.</returns>
        public bool IsAlive()
        {
            try
            {
                // Every call goes through one lock, so a single channel handles only one call at a
                // time.
                lock (mSimulatorLock)
                {
                    return mSimulator.IsAlive();
                }
            }
            catch (CommunicationException exception)
            {
                // Communication errors are wrapped as SimulatorException, with the original
                // message used as the format text.
                throw new SimulatorException(exception, exception.Message);
            }
        }

        /// <summary>
        /// Returns a value from the simulator for the given moduleIdentifier, settingIdentifier and 
        /// PropertyType.
        /// </summary>
        /// <param name="moduleIdentifier">Module identifier.</param>        
        /// <param name="settingIdentifier">Setting identifier.</param>
        /// <param name="property">Desired property.</param>
        public string GetValue(string moduleIdentifier, string settingIdentifier, PropertyType property)
        {
            try
            {
                lock (mSimulatorLock)
                {
                    // The property is sent as its enum name.
                    return mSimulator.GetValue(moduleIdentifier, settingIdentifier, property.ToString());
                }
            }
            catch (CommunicationException exception)
            {
                throw new SimulatorException(exception, exception.Message);
            }
        }

        /// <summary>
        /// Returns a typed value from the simulator for the given moduleIdentifier, 
        /// settingIdentifier and PropertyType.
        /// </summary>
        /// <param name="moduleIdentifier">Module identifier.</param>        
        /// <param name="settingIdentifier">Setting identifier.</param>
        /// <param name="property">Desired property.</param>
        public T GetValue<T>(string moduleIdentifier, string settingIdentifier, PropertyType property)
        {
            try
            {
                lock (mSimulatorLock)
                {
                    string result = mSimulator.GetValue(moduleIdentifier, settingIdentifier, property.ToString());
                    // The reply is parsed with the invariant culture, so the server must send
                    // invariant-culture text.
                    return (T)Convert.ChangeType(result, typeof(T), CultureInfo.InvariantCulture);
                }
            }
            catch (Exception exception)
            {
                throw new SimulatorException(exception, exception.Message);
            }
        }

        /// <summary>
        /// Sets a value for the given moduleIdentifier, settingIdentifier and PropertyType.
        /// </summary>
        /// <param name="moduleIdentifier">Module identifier.</param>    
        /// <param name="settingIdentifier">Setting identifier.</param>
        /// <param name="property">Property to be set.</param>
        /// <param name="value">Value to be set.</param>
        public void SetValue(string moduleIdentifier, string settingIdentifier, PropertyType property, string value)
        {
            try
            {
                lock (mSimulatorLock)
                {
                    mSimulator.SetValue(moduleIdentifier, settingIdentifier, property.ToString(), value);
                }
            }
            catch (CommunicationException exception)
            {
                throw new SimulatorException(exception, exception.Message);
            }
        }

        /// <summary>
        /// Sets a typed value for the given moduleIdentifier, settingIdentifier and PropertyType.
        /// </summary>
        /// <param name="moduleIdentifier">Module identifier.</param>    
        /// <param name="settingIdentifier">Setting identifier.</param>
        /// <param name="property">Property to be set.</param>
        /// <param name="value">Value to be set.</param>
        public void SetValue<T>(string moduleIdentifier, string settingIdentifier, PropertyType property, T value)
        {
            try
            {
                lock (mSimulatorLock)
                {
                    // The value is written with the invariant culture so the server reads it the
                    // same on any locale.
                    mSimulator.SetValue(moduleIdentifier, settingIdentifier, property.ToString(), (string)Convert.ChangeType(value, typeof(string), CultureInfo.InvariantCulture));
                }
            }
            catch (Exception exception)
            {
                throw new SimulatorException(exception, exception.Message);
            }
        }

        /// <summary>
        /// Sets a simulation Timetable for the given Module and Setting identifier.
        /// </summary>
        /// <param name="moduleIdentifier">Module identifier.</param>
        /// <param name="settingIdentifier">Setting identifier.</param>
        /// <param name="lines">Lines of the Timetable to be setted.</param>
        public void SetTimetable(string moduleIdentifier, string settingIdentifier, IEnumerable<TimetableLine> lines)
        {
            try
            {
                lock (mSimulatorLock)
                {
                    // Each line names its own zone, setting, property and value. The identifiers
                    // given here choose the target.
                    mSimulator.SetTimetable(moduleIdentifier, settingIdentifier, lines);
                }
            }
            catch (CommunicationException exception)
            {
                throw new SimulatorException(exception, exception.Message);
            }
        }

        /// <summary>
        /// Retrieves the simulation Timetable for the given Module and Setting identifier.
        /// </summary>
        /// <param name="moduleIdentifier">Module identifier.</param>
        /// <param name="settingIdentifier">Setting identifier.</param>
        public IEnumerable<TimetableLine> GetTimetable(string moduleIdentifier, string settingIdentifier)
        {
            try
            {
                lock (mSimulatorLock)
                {
                    return mSimulator.GetTimetable(moduleIdentifier, settingIdentifier);
                }
            }
            catch (CommunicationException exception)
            {
                throw new SimulatorException(exception, exception.Message);
            }
        }

        /// <summary>
        /// Retrieves the Data generated by the simulation for the given Module and Setting identifier.
        /// </summary>
        /// <param name="moduleIdentifier">Module identifier.</param>
        /// <param name="settingIdentifier">Setting identifier.</param>
        public IEnumerable<DataPoints> GetData(string moduleIdentifier, string settingIdentifier)
        {
            try
            {
                lock (mSimulatorLock)
                {
                    // Returns the points produced by the current simulation.
                    return mSimulator.GetData(moduleIdentifier, settingIdentifier);
                }
            }
            catch (CommunicationException exception)
            {
                throw new SimulatorException(exception, exception.Message);
            }
        }

        /// <summary>
        /// Starts the Timetable simulation.
        /// </summary>
        /// <param name="runtimeInSeconds">Duration of the simulation in seconds.</param>
        public void StartRun(double runtimeInSeconds)
        {
            try
            {
                lock (mSimulatorLock)
                {
                    // The runtime is given in simulated seconds.
                    mSimulator.StartRun(runtimeInSeconds);
                }
            }
            catch (CommunicationException exception)
            {
                throw new SimulatorException(exception, exception.Message);
            }
        }

        /// <summary>
        /// Stops Timetable simulation.
        /// </summary>
        public void StopRun()
        {
            try
            {
                lock (mSimulatorLock)
                {
                    mSimulator.StopRun();
                }
            }
            catch (CommunicationException exception)
            {
                throw new SimulatorException(exception, exception.Message);
            }
        }

        /// <summary>
        /// Returns the real time evolution (in seconds) from the begining of the simulation.
        /// </summary>
        /// <returns>Elapsed time in seconds.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        public double GetElapsedRuntimeInSeconds()
        {
            try
            {
                lock (mSimulatorLock)
                {
                    // Wall-clock seconds since the run started.
                    return mSimulator.ElapsedRuntime;
                }
            }
            catch (CommunicationException exception)
            {
                throw new SimulatorException(exception, exception.Message);
            }
        }

        /// <summary>
        /// Returns the simulated evolution time (in seconds) from the begining of the simulation.
        /// </summary>
        /// <returns>Elapsed time in seconds.</returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        public double GetRuntimeInSeconds()
        {
            try
            {
                lock (mSimulatorLock)
                {
                    // Simulated seconds since the run started.
                    return mSimulator.Runtime;
                }
            }
            catch (CommunicationException exception)
            {
                throw new SimulatorException(exception, exception.Message);
            }
        }

        /// <summary>
        /// Releases the resource used by the class.
        /// </summary>
        public void Dispose ()
        {
            try
            {
                if (mChannelFactory != null)
                {
                    // Closing a faulted factory throws, so that case falls through to Abort.
                    mChannelFactory.Close();
                }
            }
            catch (CommunicationException)
            {
                if (mChannelFactory != null)
                {
                    mChannelFactory.Abort();
                    // After Abort the factory is closed, and a second Close on a closed factory
                    // does nothing.
                    mChannelFactory.Close();
                }
            }
        }
    }
}
