using Persistent.Drivers.Helpers;

using Nortadex.Drivers.FusionGC.BusinessObjects;

namespace Nortadex.Drivers.FusionGC.Control
{
    /// <summary>
    /// A container used to hold the parameters provided by the instrument.
    /// </summary>
    public class ActualSettings
    {
        /// <summary>
        /// A container used to hold the parameters provided by the instrument.
        /// </summary>
        public ActualSettings()
        {
            // Configuration is created first because method and status are built from the same
            // instance and share it.
            Configuration = new ConfigurationParameters();
            Method = new MethodParameters(Configuration);
            Status = new StatusParameters(Configuration);
        }

        #region Properties
        /// <summary>
        /// Read-only access to the instrument configuration
        /// </summary>
        public ConfigurationParameters Configuration { get; private set; }
        /// <summary>
        /// Read-only access to the instrument status
        /// (this proeprty is initialized according to the <see cref="Configuration"/>)
        /// </summary>
        public StatusParameters Status { get; private set; }
        /// <summary>
        /// Read-only access to the instrument current method
        /// (this proeprty is initialized according to the <see cref="Configuration"/>)
        /// </summary>
        public MethodParameters Method { get; private set; }
        #endregion
    }
}
