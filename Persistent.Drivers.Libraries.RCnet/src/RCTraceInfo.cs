using System.Diagnostics.CodeAnalysis;
using Agilent.RapidControl.DataInterfaces;
using Persistent.Drivers.Utilities.Units;

namespace Persistent.Drivers.Libraries.RCnet
{
    #region Base Info
    /// <summary>
    /// The base trace information helper. Has implementation for all trace info types
    /// </summary>
    public class BaseTraceInfo : IRCTraceInfoBase
    {
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "y")]
        public BaseTraceInfo(string traceName, double yAxisMultiplier, string yAxisTitle)
        {
            // The detector name is initialised from the trace name, so both start equal until one
            // is set separately.
            DetectorName = traceName;
            TraceName = traceName;
            YAxisMult = yAxisMultiplier;
            YAxisTitle = yAxisTitle;
        }

        #region IRCTraceInfoBase Members

        /// <summary>
        /// Detector name is the name of the detector plug in
        /// </summary>
        public string DetectorName { get; set; }

        /// <summary>
        /// trace name is the name of the chemstation signal
        /// </summary>
        public string TraceName { get; set; }

        /// <summary>
        /// The yaxis multiplier, i.e the scaling applied to the data. Some data is only available unscaled and must be scaled by the driver.
        /// </summary>
        public double YAxisMult { get; set; }

        /// <summary>
        /// The y axis title. A drop down of appropriate units is shown to the user in the tables, containing the available units. All drivers must implement full unit types.
        /// </summary>
        public string YAxisTitle { get; set; }

        #endregion
    }
    #endregion

    #region Monitor Trace Info
    /// <summary>
    /// Data structure to pass information about the monitor traces
    /// </summary>
    public class RCMonitorTraceInfo : BaseTraceInfo, IRCMonitorTraceInfo
    {
        /// <summary>
        /// Adds nothing to the base class; it exists so the monitor interface type can be passed to
        /// the host.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "y")]
        public RCMonitorTraceInfo(string traceName, double yAxisMultiplier, string yAxisTitle)
            : base(traceName, yAxisMultiplier, yAxisTitle)
        {

        }
    }
    #endregion

    #region Chrom Trace Info
    /// <summary>
    /// Data structure to pass information about the Chromatogram traces
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Chrom")]
    public class RCChromTraceInfo : BaseTraceInfo, IRCChromTraceInfo
    {
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "y")]
        public RCChromTraceInfo(string traceName, double yAxisMultiplier, string yAxisTitle)
            : base(traceName, yAxisMultiplier, yAxisTitle)
        {
            // Null is the value to use for stages that generate their own data, as the property
            // comment below says.
            ChemStationTraceInfo = null;

            // Every chromatogram trace defaults to equidistant, integrable and multi-channel;
            // callers change these after construction if needed.
            IsEquidistant = true;
            IsIntegrable = true;
            WantMultiChannnel = true;
        }

        #region IRCChromTraceInfo Members

        /// <summary>
        /// For stages generating data, this is not used so pass null
        /// </summary>
        public IRCChemStationTraceInfo ChemStationTraceInfo { get; set; }

        /// <summary>
        /// Does this trace follow an equidistant time line (only supported RC mode!). Typically most detectors are equidistant
        /// </summary>
        public bool IsEquidistant { get; set; }

        /// <summary>
        /// Is the detector data integrable
        /// </summary>
        public bool IsIntegrable { get; set; }

        /// <summary>
        /// Does this trace want to be observed for multi channel integration
        /// </summary>
        public bool WantMultiChannnel { get; set; }
        #endregion
    }
    #endregion

    #region Expected Trace Info
    /// <summary>
    /// Data structure to pass information about the Expected traces
    /// </summary>
    public class RCExpectedTraceInfo : IRCExpectedTraceInfo
    {

        #region IRCTraceInfoBase Members

        /// <summary>
        /// Detector name is the name of the detector plug in
        /// </summary>
        public string DetectorName { get; set; }

        /// <summary>
        /// trace name is the name of the chemstation signal, must be unique, will make the file list in the Rapid Control configuration app UI for the driver
        /// </summary>
        public string TraceName { get; set; }

        /// <summary>
        /// The yaxis multiplier, i.e the scaling applied to the data. Some data is only available unscaled and must be scaled by the driver.
        /// </summary>
        public double YAxisMult { get; set; }

        /// <summary>
        /// The y axis title. A drop down of appropriate units is shown to the user in the tables, containing the available units. All drivers must implement full unit types.
        /// </summary>
        public string YAxisTitle { get; set; }

        #endregion
    }
    #endregion
}
