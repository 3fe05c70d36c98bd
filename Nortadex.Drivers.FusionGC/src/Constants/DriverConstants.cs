using System;

namespace Nortadex.Drivers.FusionGC.Constants
{
    /// <summary>
    /// Driver Constants class.
    /// </summary>
    public static class DriverConstants
    {
        /// <summary>
        /// Module Identification for driver architect's enterprise service bus.
        /// </summary>
        public const string ModuleId = "NORTADEXMicroGCFusion";

        /// <summary>
        /// Connection Type.
        /// </summary>
        public const string ConnectionType = "TCPIP";

        /// <summary>
        /// Driver Request - Activate Communication.
        /// </summary>
        public const string DriverRequestActivateCommunication = "DriverRequestActivateCommunication";

        /// <summary>
        /// Driver Request - Error String.
        /// </summary>
        public const string DriverRequestErrorStringParameters = "DriverRequestErrorStringParameters";

        /// <summary>
        /// Driver Request - XML.
        /// </summary>
        public const string DriverRequestXmlParameters = "DriverRequestXmlParameters";

        /// <summary>
        /// Driver Request - Success.
        /// </summary>
        public const string DriverRequestSuccessParameters = "DriverRequestSuccessParameters";

        /// <summary>
        /// Maximum operating temperature for Integrated RTX Columns.
        /// </summary>
        public const int RTXColumnMaxTemperature = 300;

        /// <summary>
        /// Maximum operating temperature for Integrated Alumina Cartridge.
        /// </summary>
        public const int AluminaColumnMaxTemperature = 200;

        /// <summary>
        /// Factor used for converting seconds to milliseconds.
        /// </summary>
        public const int SecondsToMillisecondsMultiplier = 1000;

        /// <summary>
        /// Encrypted data1.
        /// </summary>
        public const string Ein = "<SECRET_PART_1>";

        /// <summary>
        /// Encrypted data2.
        /// </summary>
        public const string Deux = "NORTADEX";

        /// <summary>
        /// Encrypted data3.
        /// </summary>
        public const string Tres = "<SECRET_PART_3>";

        /// <summary>
        /// Encrypted data4.
        /// </summary>
        public const string Vier = "<SECRET_PART_4>";

        /// <summary>
        /// Encrypted data5.
        /// </summary>
        public const string Cinq = "OpenLAB";

        /// <summary>
        /// Encrypted data6.
        /// </summary>
        public const string Neuf = "<SECRET_PART_6>";

        /// <summary>
        /// Xmls the host name.
        /// </summary>
        public const string HostName = "HostName";

        /// <summary>
        /// Xmls the I PAddress.
        /// </summary>
        public const string IPAddress = "IPAddress";

        /// <summary>
        /// Xmls the use I PAddress.
        /// </summary>
        public const string UseIPAddress = "UseIPAddress";
    }
}
