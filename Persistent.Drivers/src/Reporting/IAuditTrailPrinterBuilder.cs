/*
 * Declares the format-specific output side of the audit trail. A document is started and ended
 * around entries for parameters and table rows that were changed, added or removed.
 */
namespace Persistent.Drivers.Reporting
{
    using System;

    /// <summary>
    /// Renders an audit trail in one format (text or XML).
    /// </summary>
    public interface IAuditTrailPrinterBuilder : IDisposable
    {
        string Report { get; }

        void StartDocument();

        void EndDocument();

        void PrintParameterChanged(string zone, string parameterName, string oldValue, string newValue, string unit);

        void PrintParameterAdded(string zone, string parameterName, string value, string unit);

        void PrintParameterRemoved(string zone, string parameterName);

        /// <summary>
        /// Table row entries take the row number first and the zone third, unlike the parameter
        /// entries, where the zone comes first.
        /// </summary>
        void PrintTableRowChanged(int rowNumber, string parameterName, string zone, string oldValue, string newValue);

        void PrintTableRowAdded(int rowNumber, string parameterName, string zone, string newValue);

        void PrintTableRowRemoved(int rowNumber, string parameterName, string zone);
    }
}
