/*
 * Holds the settings shared by trace run descriptions: run time, sample frequency, trace name, and
 * the Y axis multiplier and title, all filled in by the constructor.
 */
namespace Nortadex.Drivers.FusionGC.RC.Net
{
    using Agilent.RapidControl.DataInterfaces;
    using Persistent.Drivers.Utilities.Units;

    internal class TraceRunInfoBase : IRCTraceRunInfoBase 
    {
        public TraceRunInfoBase(string traceName, double runTime, double sampleFrequency, Unit unit)
        {
            this.RunTime = runTime;
            this.SampleFreq = sampleFrequency;
            this.TraceName = traceName;
            // The multiplier starts at 1. AuxTraceRunInfo overwrites it after this constructor
            // returns.
            this.YAxisMult = 1;
            // The axis title is the unit's text from the Units library, so the unit passed in
            // decides the label.
            this.YAxisTitle = Persistent.Drivers.Utilities.Units.Tools.UnitToString(unit);
        }

        #region IRCTraceRunInfoBase Members

        public double RunTime { get; set; }

        public double SampleFreq { get; set; }

        public string TraceName { get; set; }

        public double YAxisMult { get; set; }

        public string YAxisTitle { get; set; }

        #endregion
    }
}
