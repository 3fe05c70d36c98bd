namespace Persistent.Drivers.Reporting
{
    using System;
    using System.Globalization;
    using System.Text;
    using Persistent.Drivers.Reporting.src;

    /// <summary>
    /// Build the report in text format.
    /// </summary>
    public sealed class TextAuditTrailPrinterBuilder : IAuditTrailPrinterBuilder, IDisposable
    {
        #region fields

        private StringBuilder mReport;
        #endregion

        #region ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="TextAuditTrailPrinterBuilder"/> class.
        /// </summary>
        public TextAuditTrailPrinterBuilder()
        {
            mReport = new StringBuilder();
        }
        #endregion

        #region static

        /// <summary>
        /// Format the parameter changed string.
        /// </summary>
        /// <param name="zone">Name of the associated zone.</param>
        /// <param name="parameterName">Name of the changed parameter.</param>
        /// <param name="oldValue">Old value.</param>
        /// <param name="newValue">New value.</param>
        /// <param name="unit">Unit.</param>
        /// <returns>Sentence.</returns>
        public static string FormatParameterChanged(string zone, string parameterName, string oldValue, string newValue, string unit)
        {
            if (string.IsNullOrEmpty(unit))
            {
                // An empty or null unit selects the sentence without a unit rather than printing
                // an empty unit.
                return string.Format(CultureInfo.CurrentCulture, Resources.ParameterNameInZoneNameHasChangedFromValueXToValueY, parameterName, zone, oldValue, newValue);
            }

            return string.Format(CultureInfo.CurrentCulture, Resources.ParameterNameInZoneNameHasChangedFromValueXToValueYWithUnitZ, parameterName, zone, oldValue, newValue, unit);
        }

        /// <summary>
        /// Format the parameter added string.
        /// </summary>
        /// <param name="zone">Name of the associated zone.</param>
        /// <param name="parameterName">Name of the changed parameter.</param>
        /// <param name="value">The added value.</param>
        /// <param name="unit">The unit.</param>
        /// <returns>Sentence.</returns>
        public static string FormatParameterAdded(string zone, string parameterName, string value, string unit)
        {
            // An empty value selects the sentence with only the name and zone, and any unit is
            // then ignored.
            if (string.IsNullOrEmpty(value))
            {
                return string.Format(CultureInfo.CurrentCulture, Resources.ParameterNameAddedToZoneName, parameterName, zone);
            }

            if (string.IsNullOrEmpty(unit))
            {
                return string.Format(CultureInfo.CurrentCulture, Resources.ParameterNameAddedToZoneNameWithValueX, parameterName, zone, value);
            }

            return string.Format(CultureInfo.CurrentCulture, Resources.ParameterNameAddedToZoneNameWithValueXAndUnitZ, parameterName, zone, value, unit);
        }

        /// <summary>
        /// Format the parameter removed string.
        /// </summary>
        /// <param name="zone">Name of the associated zone.</param>
        /// <param name="parameterName">Name of the changed parameter.</param>
        /// <returns>Sentence.</returns>
        public static string FormatParameterRemoved(string zone, string parameterName)
        {
            return string.Format(CultureInfo.CurrentCulture, Resources.ParameterNameHasBeenRemovedFromZoneName, parameterName, zone);
        }

        /// <summary>
        /// Format the row changed string.
        /// </summary>
        /// <param name="rowNumber">Number of the row.</param>
        /// <param name="parameterName">Name of the changed table.</param>
        /// <param name="zone">Name of the associated zone.</param>
        /// <param name="oldValue">Old value.</param>
        /// <param name="newValue">New value.</param>
        /// <returns>Sentence.</returns>
        public static string FormatRowChanged(int rowNumber, string parameterName, string zone, string oldValue, string newValue)
        {
            // An empty zone selects the sentence without a zone, used for tables printed outside a
            // zone.
            if (string.IsNullOrEmpty(zone))
            {
                // rowNumber is already one-based when it reaches here.
                return string.Format(CultureInfo.CurrentCulture, Resources.RowXinParameterNameHasChangedFromYToZ, rowNumber, parameterName, oldValue, newValue);
            }

            return string.Format(CultureInfo.CurrentCulture, Resources.RowXinParameterNameFromZoneNameHasChangedFromYToZ, rowNumber, parameterName, zone, oldValue, newValue);
        }

        /// <summary>
        /// Format the row added string.
        /// </summary>
        /// <param name="rowNumber">Number of the row.</param>
        /// <param name="parameterName">Name of the changed table.</param>
        /// <param name="zone">Name of the associated zone.</param>
        /// <param name="newValue">New value.</param>
        /// <returns>Sentence.</returns>
        public static string FormatRowAdded(int rowNumber, string parameterName, string zone, string newValue)
        {
            if (string.IsNullOrEmpty(zone))
            {
                // newValue is the bar-separated row text, such as "|A=1|B=2 mm|".
                return string.Format(CultureInfo.CurrentCulture, Resources.RowXinParameterNameHasBeenAddedNewValuesAreZ, rowNumber, parameterName, newValue);
            }

            return string.Format(CultureInfo.CurrentCulture, Resources.RowXinParameterNameFromZoneNameHasBeenAddedNewValuesAreZ, rowNumber, parameterName, zone, newValue);
        }

        /// <summary>
        /// Format the row removed string.
        /// </summary>
        /// <param name="rowNumber">Number of the row.</param>
        /// <param name="parameterName">Name of the changed table.</param>
        /// <param name="zone">Name of the associated zone.</param>
        /// <returns>Sentence.</returns>
        public static string FormatRowRemoved(int rowNumber, string parameterName, string zone)
        {
            if (string.IsNullOrEmpty(zone))
            {
                return string.Format(CultureInfo.CurrentCulture, Resources.RowXinParameterNameHasBeenRemoved, rowNumber, parameterName);
            }

            return string.Format(CultureInfo.CurrentCulture, Resources.RowXinParameterNameFromZoneNameHasBeenRemoved, rowNumber, parameterName, zone);
        }
        #endregion

        #region IAuditTrailPrinterBuilder Members

        /// <summary>
        /// Gets the report that will be loaded into the database.
        /// </summary>
        public string Report
        {
            get
            {
                // Each read returns everything appended so far; sentences are never cleared, so
                // repeated reads give growing text.
                return mReport.ToString();
            }
        }

        /// <summary>
        /// Prints the start of the report.
        /// </summary>
        public void StartDocument()
        {
        }

        /// <summary>
        /// Prints the end of the report.
        /// </summary>
        public void EndDocument()
        {
        }

        /// <summary>
        /// Report that a parameter have changed.
        /// </summary>
        /// <param name="zone">Zone associated with parameter.</param>
        /// <param name="parameterName">Name of the changed parameter.</param>
        /// <param name="oldValue">Old value of parameter.</param>
        /// <param name="newValue">New value of parameter.</param>
        /// <param name="unit">Unit associated with the parameter.</param>
        public void PrintParameterChanged(string zone, string parameterName, string oldValue, string newValue, string unit)
        {
            // Each entry is a single line ending with the platform line break, in the order the
            // printer reports it.
            mReport.AppendLine(FormatParameterChanged(zone, parameterName, oldValue, newValue, unit));
        }

        /// <summary>
        /// Report that a parameter have been added.
        /// </summary>
        /// <param name="zone">Zone associated with parameter.</param>
        /// <param name="parameterName">Name of the added parameter.</param>
        /// <param name="value">Added value of parameter.</param>
        /// <param name="unit">Unit associated with the parameter.</param>
        public void PrintParameterAdded(string zone, string parameterName, string value, string unit)
        {
            mReport.AppendLine(FormatParameterAdded(zone, parameterName, value, unit));
        }

        /// <summary>
        /// Report that a parameter have been removed.
        /// </summary>
        /// <param name="zone">Zone associated with parameter.</param>
        /// <param name="parameterName">Name of the removed parameter.</param>
        public void PrintParameterRemoved(string zone, string parameterName)
        {
            mReport.AppendLine(FormatParameterRemoved(zone, parameterName));
        }

        /// <summary>
        /// Report that a row of a table parameter have changed.
        /// </summary>
        /// <param name="rowNumber">Number of the row.</param>
        /// <param name="parameterName">Name of the changed table.</param>
        /// <param name="zone">Zone associated with table.</param>
        /// <param name="oldValue">Concatenated old value of the row.</param>
        /// <param name="newValue">Concatenated new value of the row.</param>
        public void PrintTableRowChanged(int rowNumber, string parameterName, string zone, string oldValue, string newValue)
        {
            mReport.AppendLine(FormatRowChanged(rowNumber, parameterName, zone, oldValue, newValue));
        }

        /// <summary>
        ///  Report that a row of a table parameter have been added.
        /// </summary>
        /// <param name="rowNumber">Number of the row.</param>
        /// <param name="parameterName">Name of the changed table.</param>
        /// <param name="zone">Zone associated with table.</param>
        /// <param name="newValue">Concatenated new value of the row.</param>
        public void PrintTableRowAdded(int rowNumber, string parameterName, string zone, string newValue)
        {
            mReport.AppendLine(FormatRowAdded(rowNumber, parameterName, zone, newValue));
        }

        /// <summary>
        ///  Report that a row of a table parameter have been removed.
        /// </summary>
        /// <param name="rowNumber">Number of the row.</param>
        /// <param name="parameterName">Name of the removed table.</param>
        /// <param name="zone">Zone associated with table.</param>
        public void PrintTableRowRemoved(int rowNumber, string parameterName, string zone)
        {
            mReport.AppendLine(FormatRowRemoved(rowNumber, parameterName, zone));
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Clean assets relative to this class
        /// </summary>
        public void Dispose()
        {
            // Nothing to clean-up
        }

        #endregion
    }
}
