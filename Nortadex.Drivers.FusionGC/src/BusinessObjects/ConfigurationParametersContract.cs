using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Nortadex.Drivers.FusionGC.BusinessObjects
{
    /// <summary>
    /// Configuration parameters class.
    /// </summary>
    [DataContract]
    public class ConfigurationParametersContract
    {
        /// <summary>
        /// Gets the serial number.
        /// </summary>
        /// <value>The serial number.</value>
        [DataMember(Order = 0)]
        public string SerialNumber { get; internal set; }

        /// <summary>
        /// Gets the part number.
        /// </summary>
        /// <value>The part number.</value>
        [DataMember(Order = 1)]
        public string PartNumber { get; internal set; }

        /// <summary>
        /// Gets the modules configuration collection.
        /// </summary>
        /// <value>The modules configuration collection.</value>
        [DataMember(Order = 2)]
        public ModuleConfigurationCollection ModulesConfigurationCollection { get; internal set; }
    }

    /// <summary>
    /// Module Configuration Collection class.
    /// </summary>
    public class ModuleConfigurationCollection : List<ModuleConfiguration>
    {
    }

    /// <summary>
    /// Module Configuration class.
    /// </summary>
    [DataContract]
    public class ModuleConfiguration
    {
        /// <summary>
        /// Gets the part number.
        /// </summary>
        /// <value>The part number.</value>
        [DataMember(Order = 0)]
        public string PartNumber { get; set; }

        /// <summary>
        /// Gets the serial number.
        /// </summary>
        /// <value>The serial number.</value>
        [DataMember(Order = 1)]
        public string SerialNumber { get; set; }

        /// <summary>
        /// Gets the column part number.
        /// </summary>
        /// <value>The column part number.</value>
        [DataMember(Order = 2)]
        public string ColumnPartNumber { get; set; }

        /// <summary>
        /// Gets the type of the injector.
        /// </summary>
        /// <value>The type of the injector.</value>
        [DataMember(Order = 3)]
        public InjectorType InjectorType { get; set; }

        /// <summary>
        /// Gets the type of the detector.
        /// </summary>
        /// <value>The type of the detector.</value>
        [DataMember(Order = 4)]
        public DetectorType DetectorType { get; set; }
    }
}
