namespace Nortadex.Drivers.FusionGC.BusinessObjects
{
    using Persistent.Drivers.Parameters;
    using Persistent.Drivers.Presenters;

    /// <summary>
    /// General Module Information table DataPresenter.
    /// </summary>
    public class GeneralModuleInformationTableDataPresenter : TableDataPresenter
    {
        /// <summary>
        /// The module configuration.
        /// </summary>
        // Justification: Alias for ModuleConfigurationParameters.
        private ModuleConfigurationParameters mModuleConfiguration;

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneralModuleInformationTableDataPresenter"/> class over the module information table.
        /// </summary>
        /// <param name="moduleConfiguration">The module configuration.</param>
        public GeneralModuleInformationTableDataPresenter(ModuleConfigurationParameters moduleConfiguration)
            : base(moduleConfiguration.ModuleInformationTable)
        {
            this.mModuleConfiguration = moduleConfiguration;
        }

        /// <summary>
        /// Gets the display name of the table.
        /// </summary>
        /// <value>
        /// The display name of the table.
        /// </value>
        public override string TableDisplayName
        {
            get { return Nortadex.Drivers.FusionGC.Resource.Resources.ModuleInformation; }
        }

        /// <summary>
        /// Gets the cell status (enabled/disabled/readonly/editable).
        /// </summary>
        /// <param name="columnIndex">The column index.</param>
        /// <param name="rowIndex">The row index.</param>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        /// <param name="readOnlyState">if set to <c>true</c> [read only state].</param>
        public override void GetCellStatus(int columnIndex, int rowIndex, ref bool enabled, ref bool readOnlyState)
        {
            // Cells default to disabled and read-only; presence only enables them, none ever
            // becomes editable.
            enabled = false;
            readOnlyState = true;

            // Reads the module's present flag for this row; the column index does not matter.
            if (this.mModuleConfiguration.IsModulePresent.GetValue(rowIndex))
            {
                enabled = true;
            }
        }
    }

    /// <summary>
    /// Specific Module Information table DataPresenter.
    /// </summary>
    public class SpecificModuleConfigurationTableDataPresenter : TableDataPresenter
    {
        /// <summary>
        /// The module configuration.
        /// </summary>
        // Justification: Alias for ModuleConfigurationParameters.
        private ModuleConfigurationParameters mModuleConfiguration;

        /// <summary>
        /// Initializes a new instance of the <see cref="SpecificModuleConfigurationTableDataPresenter"/> class over the module information table.
        /// </summary>
        /// <param name="moduleConfiguration">The module configuration.</param>
        public SpecificModuleConfigurationTableDataPresenter(ModuleConfigurationParameters moduleConfiguration)
            : base(moduleConfiguration.ModuleInformationTable)
        {
            this.mModuleConfiguration = moduleConfiguration;
        }

        /// <summary>Gets the display name of the table.</summary>
        /// <value>The display name of the table.</value>
        public override string TableDisplayName
        {
            get { return Nortadex.Drivers.FusionGC.Resource.Resources.ModuleInformationTable; }
        }

        /// <summary>
        /// Gets the cell status (enabled/disabled/readonly/editable).
        /// </summary>
        /// <param name="columnIndex">The column index.</param>
        /// <param name="rowIndex">The row index.</param>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        /// <param name="readOnlyState">if set to <c>true</c> [read only state].</param>
        public override void GetCellStatus(int columnIndex, int rowIndex, ref bool enabled, ref bool readOnlyState)
        {
            // Same rule as the general table: read-only always, enabled only for a present module.
            enabled = false;
            readOnlyState = true;

            // The row index must lie within the four module rows.
            if (mModuleConfiguration.IsModulePresent.GetValue(rowIndex))
            {
                enabled = true;
            }
        }
    }
}
