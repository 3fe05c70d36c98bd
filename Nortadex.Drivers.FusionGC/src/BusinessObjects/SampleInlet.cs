namespace Nortadex.Drivers.FusionGC.BusinessObjects
{
    /// <summary>
    /// Sample Inlet enum.
    /// </summary>
    public enum SampleInlet
    {
        /// <summary>
        /// Front Inlet
        /// </summary>
        Front,

        /// <summary>
        /// Rear Inlet
        /// </summary>
        Rear,

        /// <summary>
        /// No Inlet
        /// </summary>
        None
    }
}
