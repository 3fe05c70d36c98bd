namespace Persistent.Drivers.Presenters
{
    /// <summary>
    /// Sort direction of a column comparer.
    /// </summary>
    public enum ComparerOrder
    {
        Ascending,
        Descending
    }
}
