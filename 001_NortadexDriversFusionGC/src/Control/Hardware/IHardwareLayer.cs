using System;
using Nortadex.Drivers.FusionGC.BusinessObjects;

namespace Nortadex.Drivers.FusionGC.Control.Hardware
{
    /// <summary>
    /// Talks to the instrument over HTTP through the SCM and method endpoints; implementations own
    /// network resources and must be disposed when communication ends.
    /// </summary>
    public partial interface IHardwareLayer : IDisposable
    {
        /// <summary>
        /// Aborts the run.
        /// </summary>
        void AbortRun();

        /// <summary>
        /// Goes the get run data location.
        /// </summary>
        string GetRunDataLocation();
    }
}
