namespace Persistent.Drivers.Utilities.GCSimulator
{
    /// <summary>
    /// Property of a module's setting in the simulator, sent by its name.
    /// </summary>
    public enum PropertyType
    {
        /// <summary>The value asked for.</summary>
        SetPoint,

        /// <summary>The value reached.</summary>
        Actual
    }
}
