/*
 * One simulation data point as an X and Y double pair, marked for data contract serialization.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Persistent.Drivers.Utilities.GCSimulator
{
    [DataContract]
    public class DataPoints
    {
        [DataMember]
        public double XValue { get; set; }

        [DataMember]
        public double YValue { get; set; }
    }
}
