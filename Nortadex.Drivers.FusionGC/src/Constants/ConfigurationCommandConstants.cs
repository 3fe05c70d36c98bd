using System;
using System.Linq;

namespace Nortadex.Drivers.FusionGC.Constants
{
    /// <summary>
    /// Commands related to configuration.
    /// </summary>
    public static class ConfigurationCommandConstants
    {
        /// <summary>
        /// Configuration command to get configuration parameters from Library. 
        /// </summary>
        /// <remarks>
        /// Interface: PUT /v1/utilities/moduleConfigurations?systemPartNumber={0}&modulePartNumber={1}
        /// </remarks>
        public const string GetModuleConfigurationForPartNumber = "/utilities/moduleConfigurations?systemPartNumber={0}&modulePartNumber={1}";

        /// <summary>
        /// Command to Obtains the system serial number.
        /// </summary>
        /// <remarks>
        /// Interface: GET /v1/system/systemInfo/systemSerialNumber
        /// </remarks>
        public const string SerialNumber = "/v1/system/systemInfo/systemSerialNumber";

        /// <summary>
        /// Command to Metadata object associated with license file.
        /// </summary>
        /// <remarks>
        /// Interface: GET /userData/openlab-fusion.license
        /// </remarks>
        public const string LicenseObject = "/userData/openlab-fusion.license";

        /// <summary>
        /// Command to Obtains the system part number.
        /// </summary>
        /// <remarks>
        /// Interface: GET /v1/system/systemInfo/systemPartNumber
        /// </remarks>
        public const string PartNumber = "/v1/system/systemInfo/systemPartNumber";

        /// <summary>
        /// Command to Get Number Of Modules.
        /// </summary>
        /// <remarks>
        /// Interface: GET /v1/system/systemInfo/systemSpec/numberOfModules
        /// </remarks>
        public const string NumberOfModules = "/v1/system/systemInfo/systemSpec/numberOfModules";

        /// <summary>
        /// Command to Get Integrated Sample Conditioner.
        /// </summary>
        /// <remarks>
        /// Interface: GET /v1/system/systemInfo/systemSpec/sampleConditioner
        /// </remarks>
        public const string IntegratedSampleConditioner = "/v1/system/systemInfo/systemSpec/sampleConditioner";

        /// <summary>
        /// Command to Remote Board presence.
        /// </summary>
        /// <remarks>
        /// Interface: GET /v1/system/systemInfo/systemSpec/ioBoard
        /// </remarks>
        public const string RemoteBoardPresent = "/v1/system/systemInfo/systemSpec/ioBoard";

        /// <summary>
        /// Command to Get Module Part Number.
        /// </summary>
        /// <remarks>
        /// Interface: GET /v1/system/modules/module{0}/eepromCache/modulePartNumber
        /// </remarks>
        public const string ModulePartNumber = "/system/modules/module{0}/eepromCache/modulePartNumber";   // module numbering indicates ordinal of what is in CLIENT path to the module (i.e. physical module number minus one)

        /// <summary>
        /// Command to Get Module Serial Number.
        /// </summary>
        /// <remarks>
        /// Interface: GET /v1/system/modules/module{0}/eepromCache/moduleSerialNumber
        /// </remarks>
        public const string ModuleSerialNumber = "/system/modules/module{0}/eepromCache/moduleSerialNumber"; // module numbering indicates ordinal of what is in CLIENT path to the module (i.e. physical module number minus one)

        /// <summary>
        /// Command to Get Module Column Description.
        /// </summary>
        /// <remarks>
        /// Interface: GET /v1/system/modules/module{0}/moduleInfo/moduleSpecText/column
        /// </remarks>
        public const string ModuleColumnDescription =
            "/system/modules/module{0}/moduleInfo/moduleSpecText/column";     // module numbering indicates ordinal of what is in CLIENT path to the module (i.e. physical module number minus one)

        /// <summary>
        /// Command to Get Sample Inlet Position for a slot.
        /// </summary>
        /// <remarks>
        /// Interface: GET /v1/system/systemInfo/systemSpec/slots/{0}/sampleInlet
        /// </remarks>
        public const string SampleInletPosition = "/v1/system/systemInfo/systemSpec/slots/{0}/sampleInlet";

        /// <summary>
        /// Command to Get Injector Type for a module 
        /// </summary>
        /// <remarks>
        /// Interface: GET /v1/system/modules/module{0}/moduleInfo/moduleSpec/injector
        /// </remarks>
        public const string InjectorType =
            "/system/modules/module{0}/moduleInfo/moduleSpec/injector";       // module numbering indicates ordinal of what is in CLIENT path to the module (i.e. physical module number minus one)

        /// <summary>
        /// Command to Get Detector Type for a module
        /// </summary>
        /// <remarks>
        /// Interface: GET /v1/system/modules/module{0}/moduleInfo/moduleSpec/detector
        /// </remarks>
        public const string DetectorType =
            "/system/modules/module{0}/moduleInfo/moduleSpec/detector";       // module numbering indicates ordinal of what is in CLIENT path to the module (i.e. physical module number minus one)
    }
}
