using System;
using Nortadex.Drivers.FusionGC.Control.Run;

namespace Nortadex.Drivers.FusionGC.Control
{
     /// <summary>
     /// Run state wrapper that can also open communication; it returns false instead of throwing
     /// when activation fails.
     /// </summary>
     public interface IRunStateProxy : IRunState, IDisposable
    {
        /// <summary>
        /// Activates the communication.
        /// </summary>
        /// <param name="IPAddress">The I P address.</param>
        /// <returns></returns>
        bool ActivateCommunication(string IPAddress, bool authenticationRequired);
    }
}
