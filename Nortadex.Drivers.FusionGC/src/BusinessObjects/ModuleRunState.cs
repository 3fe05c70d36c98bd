using System.ComponentModel;

namespace Nortadex.Drivers.FusionGC.BusinessObjects
{
    /// <summary>
    /// Enumeration for the state of the modules.
    /// </summary>
    public enum ModuleRunState
    {
        /// <summary>
        /// Instrument is not ready to run.
        /// </summary>
        [Description("Not Ready")]
        NotReady,

        /// <summary>
        /// Instrument is ready to run.
        /// </summary>
        [Description("Ready")]
        Ready,

        /// <summary>
        /// Instrument is running.
        /// </summary>
        [Description("Running")]
        Running,

        /// <summary>
        /// Instrument is offline.
        /// </summary>
        [Description("Offline")]
        Offline
    }
}
