namespace Persistent.Drivers.Views
{
    /// <summary>
    /// Edge a bar is docked to.
    /// </summary>
    public enum DockPosition
    {
        Top,
        Bottom,
        Left,
        Right
    }
}
