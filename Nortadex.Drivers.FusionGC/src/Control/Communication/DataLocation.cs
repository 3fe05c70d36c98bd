/*
 * Holds two location strings that DataContract serialization fills by the member names below,
 * since the private setters leave no other way in.
 */
using System.Runtime.Serialization;
using Nortadex.Drivers.FusionGC.Control.Communication;

namespace Nortadex.Drivers.FusionGC.Control.Communication
{
    [DataContract]
    internal class DataLocation
    {
        [DataMember(Name = "workingDataLocation")]
        public string WorkingDataLocation { get; private set; }

        /// <summary>
        /// Serialized member names are case-sensitive, so this capitalized name must match the data
        /// exactly, unlike the lower-case name above.
        /// </summary>
        [DataMember(Name = "FinalDataLocation")]
        public string FinalDataLocation { get; private set; }
    }
}
