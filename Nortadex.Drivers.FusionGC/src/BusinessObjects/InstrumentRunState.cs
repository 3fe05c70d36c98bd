using System.Linq;

namespace Nortadex.Drivers.FusionGC.BusinessObjects
{
    /// <summary>
    /// Enums from SCM.
    /// </summary>
    public enum InstrumentRunState
    {
        /// <summary>
        /// Instrument is offline.
        /// </summary>
        Offline,

        /// <summary>
        /// The modules of the instrument are not ready for a run.
        /// </summary>
        NotReady,

        /// <summary>
        /// The modules of the instrument are ready for a run.
        /// </summary>
        Ready,

        /// <summary>
        /// System Ready - Instrument is stabilizing the modules.
        /// </summary>
        Stabilizing,

        /// <summary>
        /// Instrument is performing a run and sample analysis.
        /// </summary>
        Running,        // Analysis Cycle

        /// <summary>
        /// Instrument sample analysis complete.
        /// </summary>
        Standby,

        /// <summary>
        /// System Not Ready - Instrument has errors from initialization or subsystem issues that need to be corrected.
        /// </summary>
        Preparing,      // Preparing to move to ready

        /// <summary>
        /// Instrument is receiving method settings.
        /// </summary>
        LoadingMethod,

        /// <summary>
        /// Instrument has detected an error and the error may be preventing a run.
        /// </summary>
        Error,

        /// <summary>
        /// Reported when the instrument rejects or fails to apply the method sent by
        /// DownloadMethodSettings.
        /// </summary>
        MethodLoadingFailed,

        /// <summary>
        /// Shutdown.
        /// </summary>
        Shutdown,

        /// <summary>
        /// Instrument run state is uninitialized.
        /// </summary>
        Uninitialized,
        /// <summary>
        /// These error states come after Uninitialized, so their ordinal values depend on this
        /// order; append new states at the end rather than inserting them.
        /// </summary>
        ErrorCarrierGasPressure,
        ErrorRunningTooLong,
        ErrorSequenceLoadFailed,
        ErrorTryingToResumeSequenceAfterError,

        /// <summary>
        /// Instrument is waiting for the modules to heat up.
        /// </summary>
        WaitingForModules
    }
}
