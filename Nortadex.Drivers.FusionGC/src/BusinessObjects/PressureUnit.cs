namespace Nortadex.Drivers.FusionGC.BusinessObjects
{
    /// <summary>
    /// Pressure Unit enum.
    /// </summary>
    public enum PressureUnit
    {
        #region "Pressure Unit Types"

        /// <summary>
        /// PSI pressure unit.
        /// </summary>
        PSI,

        /// <summary>
        /// kPa pressure unit.
        /// </summary>
        kPa
        #endregion
    }
}
