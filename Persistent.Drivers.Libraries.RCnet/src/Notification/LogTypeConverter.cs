/*
 * Maps a driver log type to a RapidControl error code through a table built on each call, one code
 * per listed type from Alert down to Debug; Unknown and any unlisted value give NotDefined.
 */
using Agilent.RapidControl.Types;
using System.Collections.Generic;


namespace Persistent.Drivers.Libraries.RCnet.Notification
{
    internal static class LogTypeConverter
    {
        public static ELogErrorCodes DriverToRCNet(this LogType logType)
        {
            Dictionary<LogType, ELogErrorCodes> ToRCNet = new Dictionary<LogType, ELogErrorCodes>() { 
           { LogType.LogAndAbortSequence , ELogErrorCodes.Alert },
           { LogType.LogAndAbortCurrentRunOnly , ELogErrorCodes.Critical },
           { LogType.LogAndAbortSequenceAfterRunCompletes , ELogErrorCodes.Error },
           { LogType.LogWarningMessage , ELogErrorCodes.Warning },
           { LogType.LogInformationMessage , ELogErrorCodes.Notice },
           { LogType.LogDataAuditTrailEntry , ELogErrorCodes.Info },
           { LogType.LogAndUserStoppedCurrentRun , ELogErrorCodes.Debug},
           { LogType.Unknown , ELogErrorCodes.NotDefined},
        };
            // Checked first so an unlisted value returns NotDefined instead of making the indexer
            // throw.
            if (!ToRCNet.ContainsKey(logType))
            {
                return ELogErrorCodes.NotDefined;
            }

            return ToRCNet[logType];
        }
    }
}
