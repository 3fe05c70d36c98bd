using Nortadex.Drivers.FusionGC.Logs;
using System;

namespace Nortadex.Drivers.FusionGC.Control.Hardware
{
    /// <summary>
    /// Hardware Layer - Dispose tidy up implementation
    /// </summary>
    public partial class HardwareLayer
    {
        #region [ -- IDisposable Implementation -- ]
        /// <summary>
        /// Dispose all the Hardware Layer Object
        /// </summary>
        public void Dispose()
        {
            LogTraces.Driver.Trace("HardwareLayer.Dispose()");
            if (this.mHttpCommunication != null)
            {
                // The communication object is only released, not disposed; later calls on this
                // layer throw NullReferenceException.
                this.mHttpCommunication = null;
            }
        }
        #endregion
    }
}
