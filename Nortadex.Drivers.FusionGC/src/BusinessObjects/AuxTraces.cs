namespace Nortadex.Drivers.FusionGC.BusinessObjects
{
    using System.Globalization;

    /// <summary>
    /// One aux trace per installed module, each a column temperature; the trace number is 1-based
    /// and maps to module table row traceNumber - 1.
    /// </summary>
    public static class AuxTraces
    {
        /// <summary>
        /// Gets the total number of aux traces.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <returns>number of aux traces</returns>
        public static int GetTotalNumberOfAuxTraces(ConfigurationParameters configuration)
        {
            // The trace count equals the installed module count, so 0 modules yields no aux traces
            // and a count above 4 exceeds the module table rows.
            return configuration.NumberOfModulesInstalled.Value;
        }

        /// <summary>
        /// Gets the aux trace AxisTitle .
        /// </summary>
        /// <param name="traceNumber">The trace number.</param>
        /// <param name="configuration">The configuration.</param>
        /// <returns>
        /// aux trace AxisTitle
        /// </returns>
        public static string GetAuxTraceAxisTitle(int traceNumber, ConfigurationParameters configuration)
        {
            // Every trace shares the temperature axis title; traceNumber and configuration are not
            // used here.
            return Persistent.Drivers.Utilities.Units.Tools.UnitToString(Persistent.Drivers.Utilities.Units.Unit.DegreeCelsius);
        }

        /// <summary>
        /// Gets the aux trace unit.
        /// </summary>
        /// <param name="traceNumber">The trace number.</param>
        /// <param name="configuration">The configuration.</param>
        /// <returns>
        /// aux trace unit
        /// </returns>
        public static Persistent.Drivers.Utilities.Units.Unit GetAuxTraceUnit(
            int traceNumber,
            ConfigurationParameters configuration)
        {
            // Kept in step with GetAuxTraceAxisTitle so the unit and the axis title both say
            // temperature.
            return Persistent.Drivers.Utilities.Units.Unit.DegreeCelsius;
        }

        /// <summary>
        /// Gets the aux trace name.
        /// </summary>
        /// <param name="traceNumber">The trace number.</param>
        /// <param name="configuration">The configuration.</param>
        /// <returns>
        /// aux trace name
        /// </returns>
        public static string GetAuxTraceName(int traceNumber, ConfigurationParameters configuration)
        {
            string auxTraceName = string.Empty;

            // Builds "Module <name> Column Temperature" from resources; traceNumber 1 reads row 0,
            // so traceNumber 0 or above 4 addresses a row outside the table.
            auxTraceName = string.Format(
                CultureInfo.CurrentCulture,
                "{0} {1} {2}",
                Nortadex.Drivers.FusionGC.Resource.Resources.Module,
                configuration.ModuleConfiguration.InstrumentModuleName.ValueToString(
                    traceNumber - 1, 
                    CultureInfo.CurrentCulture),
                Nortadex.Drivers.FusionGC.Resource.Resources.ColumnTemperature);

            return auxTraceName;
        }
    }
}
