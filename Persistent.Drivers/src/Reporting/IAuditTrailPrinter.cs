/*
 * Declares the comparisons that feed an audit trail report. Each entry is grouped under a zone
 * label. The printer compares old and new parameters or table presenters, and there are separate
 * calls for added and removed parameters.
 */
namespace Persistent.Drivers.Reporting
{
    using Persistent.Drivers.Parameters;
    using Persistent.Drivers.Parameters.Physics;
    using Persistent.Drivers.Presenters;
    using Persistent.Drivers.Utilities.Units;

    /// <summary>
    /// Reports the differences between two versions of parameters.
    /// </summary>
    public interface IAuditTrailPrinter
    {
        /// <summary>
        /// Gets the report; reading it ends the document.
        /// </summary>
        string Report { get; }

        void PrintAuditTrailIfParameterChanged(string zone, BaseParameter oldParameter, BaseParameter newParameter);

        /// <summary>
        /// Variant for physical values, which takes the unit to report in instead of the
        /// parameter's own unit.
        /// </summary>
        void PrintAuditTrailIfPhysicParameterChangedWithSpecifiedUnit(string zone, PhysicParameter oldParameter, PhysicParameter newParameter, Unit unit);

        void PrintAuditTrailParameterRemoved(string zone, BaseParameter oldParameter);

        void PrintAuditTrailParameterAdded(string zone, BaseParameter newParameter);

        void PrintAuditTrailIfTableParameterChanged(string zone, ITableDataPresenter oldParameter, ITableDataPresenter newParameter);

        /// <summary>
        /// Overload of the table comparison that takes no zone argument.
        /// </summary>
        void PrintAuditTrailIfTableParameterChanged(ITableDataPresenter oldParameter, ITableDataPresenter newParameter);
    }
}
