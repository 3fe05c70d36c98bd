namespace Nortadex.Drivers.FusionGC.BusinessObjects
{
    /// <summary>
    /// Injector type enumeration.
    /// </summary>
    public enum InjectorType
    {
        /// <summary>
        /// Precision: Fixed volume injector.
        /// </summary>
        FixedVolume,

        /// <summary>
        /// Eco: Variable volume injector.
        /// </summary>
        VariableVolume,

        /// <summary>
        /// Variable volume: Large volume injector.
        /// </summary>
        LargeVolume,

        /// <summary>
        /// Back Flush 0.4 uL: Four port backflush injector.
        /// </summary>
        BackFlushZeroPointFourMicroLiter,

        /// <summary>
        /// Back Flush 1.0 uL: Four port backflush injector.
        /// </summary>
        BackFlushOneMicroLiter,

        /// <summary>
        /// None
        /// </summary>
        None
    }
}
