/*
 * Plain settable holder for the error, not-ready and offline info string arrays of an
 * IRCBasicStateInfos; assigned arrays are stored by reference, without copying or checks.
 */
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;
using System.Diagnostics.CodeAnalysis;

namespace Persistent.Drivers.Libraries.RCnet
{
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Infos",
        Justification = "Keep RCNet naming convention")]
    public class RCBasicStateInfos : IRCBasicStateInfos
    {
        public string[] ErrorInfo { get; set; }

        public string[] NotReadyInfo { get; set; }

        public string[] OfflineInfo { get; set; }
    }
}
