namespace Nortadex.Drivers.FusionGC.BusinessObjects
{
    /// <summary>
    /// Detector data rates for the TCD2 detector, which has its own set of rates apart from
    /// DataRate.
    /// </summary>
    public enum DataRateTCD2
    {
        /// <summary>
        /// 50 Hz data rate.
        /// </summary>
        Fifty,

        /// <summary>
        /// 100 Hz data rate.
        /// </summary>
        Hundred,

        /// <summary>
        /// 200 Hz data rate.
        /// </summary>
        TwoHundred,

        /// <summary>
        /// 400 Hz data rate.
        /// </summary>
        FourHundred
    }
}
