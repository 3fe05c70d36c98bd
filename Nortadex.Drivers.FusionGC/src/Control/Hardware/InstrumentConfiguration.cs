/*
 * Binds a nested instrument configuration document onto typed classes through data contract
 * serialization. Each DataMember Name is the exact key the serializer matches, so changing a Name
 * unbinds that value even if the property keeps its name. A key absent from the document leaves
 * its member at the default, null for objects and 0 for doubles, so callers walking the chain
 * moduleA, devices, columnHeater must allow for nulls.
 */
namespace Nortadex.Drivers.FusionGC.Control.Hardware
{
    using System.Runtime.Serialization;

    [DataContract]
    public class InstrumentConfiguration
    {
        [DataMember(Name = "moduleA")]
        public Modules ModuleA { get; set; }
    }

    [DataContract]
    public class Modules
    {
        [DataMember(Name = "devices")]
        public Device Devices { get; set; }

        [DataMember(Name = "flowStates")]
        public FlowState FlowStates { get; set; }
    }

    [DataContract]
    public class Device
    {
        [DataMember(Name = "columnHeater")]
        public ColumnHeater ColumnHeater { get; set; }

        /// <summary>
        /// The injector die heater and the carrier VSO share DeltaDevice because each carries only
        /// a delta value.
        /// </summary>
        [DataMember(Name = "injectorDieHeater")]
        public DeltaDevice InjectorDieHeater { get; set; }

        [DataMember(Name = "carrierVSO")]
        public DeltaDevice CarrierVSO { get; set; }
    }

    [DataContract]
    public class ColumnHeater
    {
        [DataMember(Name = "maxSetpoint")]
        public double MaxSetPoint { get; set; }

        [DataMember(Name = "maxRampRatePerSecond")]
        public double MaxRampRatePerSecond { get; set; }

        [DataMember(Name = "delta")]
        public double Delta { get; set; }
    }

    [DataContract]
    public class DeltaDevice
    {
        [DataMember(Name = "delta")]
        public double Delta { get; set; }
    }

    /// <summary>
    /// Reached by the key path moduleA, flowStates, valueNames, inject, durationLimit.
    /// </summary>
    [DataContract]
    public class InjectValueName
    {
        [DataMember(Name = "durationLimit")]
        public double DurationLimit { get; set; }
    }

    [DataContract]
    public class ValueName
    {
        [DataMember(Name = "inject")]
        public InjectValueName Inject { get; set; }
    }

    [DataContract]
    public class FlowState
    {
        [DataMember(Name = "valueNames")]
        public ValueName ValueNames { get; set; }
    }
}
