/*
 * Carries the end-of-data flag that goes with a block of chromatogram trace data; the flag is set
 * at construction and may be changed later.
 */
using System.Diagnostics.CodeAnalysis;
using Agilent.RapidControl.DataInterfaces;
using Persistent.Drivers.Parameters;

namespace Persistent.Drivers.Libraries.RCnet
{
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Chrom")]
    public class RCChromTraceDataInfo : IRCChromTraceDataInfo
    {
        public RCChromTraceDataInfo(bool endOfData)
        {
            EndOfData = endOfData;
        }

        #region IRCChromTraceDataInfo Members

        public bool EndOfData { get; set; }

        #endregion
    }
}
