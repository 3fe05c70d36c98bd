using System.Diagnostics.CodeAnalysis;
using Agilent.RapidControl.DataInterfaces;
using Persistent.Drivers.Utilities.Units;

namespace Persistent.Drivers.Libraries.RCnet
{
    #region Base RunInfo
    /// <summary>
    /// The base run time information
    /// </summary>
    public class RCTraceRunInfoBase : IRCTraceRunInfoBase
    {
        /// <summary>
        /// The Y axis multiplier always starts at 1, and the title is taken from the unit's text,
        /// so raw values are passed through unscaled.
        /// </summary>
        public RCTraceRunInfoBase(string traceName, double runtime, double sampleFrequency, Unit unit)
        {
            RunTime = runtime;
            SampleFreq = sampleFrequency;
            TraceName = traceName;
            YAxisMult = 1;
            YAxisTitle = unit.UnitToString();
        }

        #region IRCTraceRunInfoBase Members

        /// <summary>
        /// The total runtime (not the full run, just the trace)
        /// </summary>
        public double RunTime { get; set; }

        /// <summary>
        /// Sample freqency in Hz
        /// </summary>
        public double SampleFreq { get; set; }

        /// <summary>
        /// Trace name
        /// </summary>
        public string TraceName { get; set; }

        /// <summary>
        /// YAxisMultiplier
        /// </summary>
        public double YAxisMult { get; set; }

        /// <summary>
        /// The yaxis title
        /// </summary>
        public string YAxisTitle { get; set; }
        #endregion
    }
    #endregion

    #region ChromRunInfo
    /// <summary>
    /// The chromatogram run information
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Chrom")]
    public class RCChromTraceRunInfo : RCTraceRunInfoBase, IRCChromTraceRunInfo
    {
        /// <summary>
        /// Chromatogram run info always uses Unit.Counts for its axis title.
        /// </summary>
        public RCChromTraceRunInfo(string traceName, bool acquire, double runtime, double sampleFrequency)
            : base(traceName,  runtime, sampleFrequency, Unit.Counts)
        {
            Acquire = acquire;
            IsEquidistant = true;
            IsIntegrable = true;
            // Defaults are no post-run acquisition, no start delay, and a signal association of 0.
            PostRunACQ = null;
            RunDelayTime = 0;
            SignalAssociation = new RCChromTraceRunInfoSignalAssociation(0);
        }

        #region IRCChromTraceRunInfo Members

        /// <summary>
        /// Wants acqusition turned on, the default, required value is usally true
        /// </summary>
        public bool Acquire { get; set; }
                
        /// <summary>
        /// Defines whether or not a signal is equidistant (for RC not used)
        /// </summary>
        public bool IsEquidistant { get; set; }

        /// <summary>
        /// Defines whether or not an instrus signal supports integration (for RC not used)
        /// </summary>
        public bool IsIntegrable { get; set; }

        /// <summary>
        /// Not used
        /// </summary>
        public IRCTraceRunInfoPostRunACQ PostRunACQ { get; set; }

        /// <summary>
        /// How long to delay the runtimestart, default should be 0
        /// </summary>
        public double RunDelayTime { get; set; }

        /// <summary>
        /// Not used
        /// </summary>
        public IRCChromTraceRunInfoSignalAssociation SignalAssociation { get; set; }

        #endregion
    }
    #endregion

    #region ChromSignalAssociation
    /// <summary>
    /// Not used
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Chrom")]
    public class RCChromTraceRunInfoSignalAssociation : IRCChromTraceRunInfoSignalAssociation
    {
        /// <summary>
        /// Stores the given sample number as it is, with no range check.
        /// </summary>
        public RCChromTraceRunInfoSignalAssociation(int associatedSample)
        {
            SignalAssociation = associatedSample;
        }

        public int SignalAssociation
        {
            get;
            set;
        }
    }
    #endregion
}
