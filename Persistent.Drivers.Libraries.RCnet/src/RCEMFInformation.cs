using Agilent.RapidControl.UI.DashboardPlugInInterfaces;
using System.Diagnostics.CodeAnalysis;

namespace Persistent.Drivers.Libraries.RCnet
{
    /// <summary>
    /// Dashboard tooltip text and state for the hardware module, kept as plain settable values.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "RCEMF",
        Justification = "Keep RCNet naming convention")]
    public class RCEMFInformation : IRCEMFInformation
    {

        /// <summary>
        /// Custom description that will be displayed in tool tip
        /// </summary>
        public string Description { get; set; }


        /// <summary>
        /// State of the hardware module
        /// </summary>
        public EMFStateEnum EMFState { get; set; }
    }
}
