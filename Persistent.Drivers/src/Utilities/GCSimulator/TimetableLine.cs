/*
 * One timetable entry for data contract serialization: a double time plus zone, setting, property
 * and value strings.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Persistent.Drivers.Utilities.GCSimulator
{
    [DataContract]
    public class TimetableLine
    {
        [DataMember]
        public double Time { get; set; }

        [DataMember]
        public string Zone { get; set; }

        [DataMember]
        public string Setting { get; set; }

        [DataMember]
        public string Property { get; set; }

        [DataMember]
        public string Value { get; set; }
    }
}
