/*
 * Declares the numbered queries a driver can be asked (online instance or device, in-run, edit and
 * direct-control permissions, admin rights) and a delegate for filling driver requests.
 */
using Agilent.RapidControl.DataInterfaces;

namespace Persistent.Drivers.Libraries.RCnet
{
    /// <summary>
    /// No member is zero, so default(QueryId) matches no named query.
    /// </summary>
    public enum QueryId
    {
        QIOnlineInstance = 1,
        QIInRun = 2,
        QIInstrumentParameterEditAllowed = 3,
        QIMethodCalibrationAllowed = 4,
        QIDirectControlOutOfRunAllowed = 5,
        QIDirectControlAnytimeAllowed = 6,
        QIUserIsSysAdmin = 7,
        QIUserIsInstrumentAdmin = 8,
        QIOnlineDevice = 9

    }

    /// <summary>
    /// The list is passed by ref, so a handler may replace the whole array, not just fill it.
    /// </summary>
    public delegate void RCDriverRequestEventHandler(string[] identifiers, ref IRCDriverRequest[] driverRequestList);
}
