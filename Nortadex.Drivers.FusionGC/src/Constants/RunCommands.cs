namespace Nortadex.Drivers.FusionGC.Constants
{
    /// <summary>
    /// SCM commands related to a Run.
    /// </summary>
    public static class RunCommands
    {
        /// <summary>
        /// Start a instrument run.
        /// </summary>
        /// <remarks>
        /// Interface: POST /v1/scm/sessions/system-manager!cmd.run
        /// </remarks>
        public const string StartRun = "/v1/scm/sessions/system-manager!cmd.run";

        /// <summary>
        /// Get Run data.
        /// </summary>
        /// <remarks>
        /// Interface: GET /v1/scm/sessions/system-manager/$public/workingDataLocation/detectors/module{0}:tcd/values
        /// 0 - StartRun output workingDataLocation
        /// </remarks>
        public const string GetRunData = "{0}/detectors/module{1}:tcd/values";

        /// <summary>
        /// Command to Sends an abort command to the instrument.
        /// </summary>
        /// <remarks>
        /// Interface: POST /v1/scm/sessions/system-manager!cmd.abort
        /// </remarks>
        public const string AbortRun = "/v1/scm/sessions/system-manager!cmd.abort";

        /// <summary>
        /// Get Data Location.
        /// </summary>
        public const string GetDataLocation = "/v1/scm/sessions/system-manager/$public/workingDataLocation";
    }
}
