namespace Nortadex.Drivers.FusionGC.BusinessObjects
{
    /// <summary>
    /// Data Rate enumeration.
    /// </summary>
    public enum DataRate
    {
        #region "Data Rate Attributes"

        /// <summary>
        /// 27.5 Hz Data Rate.
        /// </summary>
        /// <remarks>
        /// This matches the instrument setting; however
        /// usability team says to display as 14 Hz.
        /// </remarks>
        TwentySevenAndHalf,

        /// <summary>
        /// 55 Hz Data Rate.
        /// </summary>
        /// <remarks>
        /// This matches the instrument setting; however
        /// usability team says to display as 28 Hz.
        /// </remarks>
        FiftyFive,

        /// <summary>
        /// 110 Hz Data Rate.
        /// </summary>
        /// <remarks>
        /// This matches the instrument setting; however
        /// usability team says to display as 56 Hz.
        /// </remarks>
        HundredAndTen
        #endregion
    }
}
