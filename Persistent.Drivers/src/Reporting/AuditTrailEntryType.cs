namespace Persistent.Drivers.Reporting
{
    /// <summary>
    /// Operation of an audit trail entry.
    /// </summary>
    public enum AuditTrailEntryType
    {
        Added,
        Changed,
        Deleted,
        Moved
    }
}
