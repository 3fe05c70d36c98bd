/*
 * Immutable record of one error to forward: the RapidControl error code plus a localized display
 * text and an invariant text, which the dispatcher passes on unchanged.
 */
using Agilent.RapidControl.Types;

namespace Persistent.Drivers.Libraries.RCnet.Notification
{
    internal class ErrorMessage
    {
        public ErrorMessage(ELogErrorCodes errorCode, string displayMessage, string invariantMessage)
        {
            ErrorCode = errorCode;
            DisplayMessage = displayMessage;
            InvariantMessage = invariantMessage;
        }

        public ELogErrorCodes ErrorCode { get; private set; }
        public string DisplayMessage { get; private set; }
        public string InvariantMessage { get; private set; }
    }
}
