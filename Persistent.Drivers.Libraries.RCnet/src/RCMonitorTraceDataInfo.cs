/*
 * Holds the settings describing a block of monitor trace data, such as its start index, reset
 * flag, trace name and y-axis scaling, as plain settable properties.
 */
using Agilent.RapidControl.DataInterfaces;
using Persistent.Drivers.Parameters;

namespace Persistent.Drivers.Libraries.RCnet
{
    public class RCMonitorTraceDataInfo : IRCMonitorTraceDataInfo
    {
        #region IRCMonitorTraceDataInfo Members

        public bool ContainsStart { get; set; }

        public bool ResetData { get; set; }

        public int StartIndex { get; set; }

        public string TraceName { get; set; }

        public double YAxisMult { get; set; }

        public string YAxisTitle { get; set; }

        #endregion
    }
}
