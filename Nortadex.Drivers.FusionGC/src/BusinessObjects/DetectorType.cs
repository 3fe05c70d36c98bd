using System;

namespace Nortadex.Drivers.FusionGC.BusinessObjects
{
    /// <summary>
    /// Detector Type enum.
    /// </summary>
    public enum DetectorType
    {
        /// <summary>
        /// TCD Detector.
        /// </summary>
        TCD,

        /// <summary>
        /// FID Detector.
        /// </summary>
        FID,

        /// <summary>
        /// TCD2FID Detector.
        /// </summary>
        TCD2FID,

        /// <summary>
        /// TCD2 Detector.
        /// </summary>
        TCD2,
    }
}
