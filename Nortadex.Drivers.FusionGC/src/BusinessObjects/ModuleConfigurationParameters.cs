namespace Nortadex.Drivers.FusionGC.BusinessObjects
{
    using Persistent.Drivers.Parameters;
    using Persistent.Drivers.Reporting;
    using Persistent.Drivers.Utilities.Units;

    // Justification: This container class contains all required column to define datatable parameters.
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = "NDepend")]
    public class ModuleConfigurationParameters : ContainerParameter
    {
        /// <summary>
        /// The maximum number of modules.
        /// </summary>
        private const int MAXMODULECOUNT = 4;

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleConfigurationParameters"/> class.
        /// </summary>
        public ModuleConfigurationParameters()
            : base("ModuleConfigurationParameters", Nortadex.Drivers.FusionGC.Resource.Resources.ModuleInformation)
        {
            // The row limit and the rows added below both use MAXMODULECOUNT, keeping capacity and
            // row count equal.
            this.ModuleInformationTable = new TableParameter("ModuleInformationTable", Nortadex.Drivers.FusionGC.Resource.Resources.ModuleInformationTable, MAXMODULECOUNT);
            // The presenters keep a reference to this instance, so they read the IsModulePresent
            // column held here.
            this.GeneralModuleInformationTablePresenter = new GeneralModuleInformationTableDataPresenter(this);
            this.SpecificModuleConfigurationTablePresenter = new SpecificModuleConfigurationTableDataPresenter(this);

            // Display strings follow ModuleName order A to D; SetDefaultValuesToRow assigns A to
            // row 0 up to D to row 3.
            this.InstrumentModuleName = new EnumColumnParameter<ModuleName>(
                "ModuleName",
                Nortadex.Drivers.FusionGC.Resource.Resources.Name,
                Unit.None,
                new string[] { 
                                 Nortadex.Drivers.FusionGC.Resource.Resources.ModuleNameA,
                                 Nortadex.Drivers.FusionGC.Resource.Resources.ModuleNameB,    
                                 Nortadex.Drivers.FusionGC.Resource.Resources.ModuleNameC,    
                                 Nortadex.Drivers.FusionGC.Resource.Resources.ModuleNameD });

            this.PartNumber = new StringColumnParameter(
                "ModulePartNumber",
                Nortadex.Drivers.FusionGC.Resource.Resources.PartNumber);

            this.SerialNumber = new StringColumnParameter(
                "ModuleSerialNumber",
                Nortadex.Drivers.FusionGC.Resource.Resources.SerialNumber);

            this.IsModulePresent = new BooleanColumnParameter(
                "IsModulePresent",
                Nortadex.Drivers.FusionGC.Resource.Resources.Installed,
                Nortadex.Drivers.FusionGC.Resource.Resources.Yes,
                Nortadex.Drivers.FusionGC.Resource.Resources.No);

            this.ModulePresent = new StringColumnParameter(
                "ModulePresent",
                Nortadex.Drivers.FusionGC.Resource.Resources.Installed);

            this.ColumnDescription = new StringColumnParameter(
                "ColumnDescription",
                Nortadex.Drivers.FusionGC.Resource.Resources.ColumnDescription);

            // Strings follow SampleInlet order front, rear, not applicable; the inlet checks
            // compare against Front and Rear.
            this.ModuleSampleInlet = new EnumColumnParameter<SampleInlet>(
                "SampleInlet",
                Nortadex.Drivers.FusionGC.Resource.Resources.SampleInletPosition,
                Unit.None,
                new string[] { 
                                 Nortadex.Drivers.FusionGC.Resource.Resources.SampleInletFront, 
                                 Nortadex.Drivers.FusionGC.Resource.Resources.SampleInletRear, 
                                 Nortadex.Drivers.FusionGC.Resource.Resources.NA });

            this.MaxColumnTemperature = new NumericalColumnParameter<int>(
                "MaxColumnTemperature",
                Nortadex.Drivers.FusionGC.Resource.Resources.MaxColumnTemperature,
                Unit.DegreeCelsius);

            // Six labels must line up with the InjectorType values in order; the last one is the
            // NA label.
            this.ModuleInjectorType = new EnumColumnParameter<InjectorType>(
                "InjectorType",
                Nortadex.Drivers.FusionGC.Resource.Resources.InjectorType,
                Unit.None,
                new string[] {       
                                 Nortadex.Drivers.FusionGC.Resource.Resources.InjectorTypeFixedVolume,               
                                 Nortadex.Drivers.FusionGC.Resource.Resources.InjectorTypeVariableVolume,            
                                 Nortadex.Drivers.FusionGC.Resource.Resources.InjectorTypeLargeVolume,               
                                 Nortadex.Drivers.FusionGC.Resource.Resources.InjectorTypeBackFlushZeroPointFourMicroLitre,  
                                 Nortadex.Drivers.FusionGC.Resource.Resources.InjectorTypeBackFlushOneMictoLitre,            
                                 Nortadex.Drivers.FusionGC.Resource.Resources.NA });

            this.ModuleDetectorType = new NumericalColumnParameter<int>(
                "DetectorType",
                "Detector Type",
                Unit.None);

            this.ModuleCarrierGas = new StringColumnParameter(
                "ModuleCarrierGas",
                Nortadex.Drivers.FusionGC.Resource.Resources.CarrierGas);

            this.MaxColumnRampageStep = new NumericalColumnParameter<double>(
                "MaxColumnRampageStep",
                "Max column rampage step",
                Unit.None);
            
            this.InjectorTemperatureDelta = new NumericalColumnParameter<int>(
                "InjectorTemperatureDelta",
                "Injector temperature delta",
                Unit.None);

            this.ColumnTemperatureDelta = new NumericalColumnParameter<int>(
                "ColumnTemperatureDelta",
                "Column temperature delta",
                Unit.None);

            this.ColumnPressureDelta = new NumericalColumnParameter<int>(
                "ColumnPressureDelta",
                "Column pressure delta",
                Unit.None);

            this.InjectTimeMaxLimit = new NumericalColumnParameter<int>(
                "InjectTimeMaxLimit",
                "Inject time maximum limit",
                Unit.Seconds);

            // Columns must all exist before AddRows so each new row gets a cell in every column.
            this.ModuleInformationTable.AddColumn(this.InstrumentModuleName);
            this.ModuleInformationTable.AddColumn(this.IsModulePresent);
            this.ModuleInformationTable.AddColumn(this.ModulePresent);
            this.ModuleInformationTable.AddColumn(this.PartNumber);
            this.ModuleInformationTable.AddColumn(this.SerialNumber);
            this.ModuleInformationTable.AddColumn(this.ColumnDescription);
            this.ModuleInformationTable.AddColumn(this.ModuleCarrierGas);
            this.ModuleInformationTable.AddColumn(this.ModuleSampleInlet);
            this.ModuleInformationTable.AddColumn(this.ModuleInjectorType);
            this.ModuleInformationTable.AddColumn(this.ModuleDetectorType);
            this.ModuleInformationTable.AddColumn(this.MaxColumnTemperature);
            this.ModuleInformationTable.AddColumn(this.MaxColumnRampageStep);
            this.ModuleInformationTable.AddColumn(this.InjectorTemperatureDelta);
            this.ModuleInformationTable.AddColumn(this.ColumnTemperatureDelta);
            this.ModuleInformationTable.AddColumn(this.ColumnPressureDelta);
            this.ModuleInformationTable.AddColumn(this.InjectTimeMaxLimit);

            // All four rows are created up front, and each gets defaults so unused modules read as
            // not present.
            this.ModuleInformationTable.AddRows(MAXMODULECOUNT);

            for (int currentRow = 0; currentRow < MAXMODULECOUNT; currentRow++)
            {
                this.SetDefaultValuesToRow(currentRow);
            }

            this.Add(this.ModuleInformationTable);
        }

        /// <summary>
        /// Gets or sets the instrument information module table.
        /// </summary>
        /// <value>
        /// The instrument information module table.
        /// </value>
        public TableParameter ModuleInformationTable { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether [is module present].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is module present]; otherwise, <c>false</c>.
        /// </value>
        public BooleanColumnParameter IsModulePresent { get; private set; }

        /// <summary>
        /// Gets or sets the ModulePresent.
        /// </summary>
        /// <value>The ModulePresent.</value>
        public StringColumnParameter ModulePresent { get; private set; }
        
        /// <summary>
        /// Gets or sets the InstrumentModuleName.
        /// </summary>
        /// <value>
        /// The InstrumentModuleName.
        /// </value>
        public EnumColumnParameter<ModuleName> InstrumentModuleName { get; private set; }

        /// <summary>
        /// Gets or sets the PartNumber.
        /// </summary>
        /// <value>
        /// The PartNumber.
        /// </value>
        public StringColumnParameter PartNumber { get; private set; }

        /// <summary>
        /// Gets or sets the SerialNumber.
        /// </summary>
        /// <value>
        /// The SerialNumber.
        /// </value>
        public StringColumnParameter SerialNumber { get; private set; }

        /// <summary>
        /// Gets or sets the column description.
        /// </summary>
        /// <value>The column description.</value>
        public StringColumnParameter ColumnDescription { get; private set; }

        /// <summary>
        /// Gets or sets the sample inlet.
        /// </summary>
        /// <value>The sample inlet.</value>
        public EnumColumnParameter<SampleInlet> ModuleSampleInlet { get; private set; }

        /// <summary>
        /// Gets or sets the injector type.
        /// </summary>
        /// <value>The injector type.</value>
        public EnumColumnParameter<InjectorType> ModuleInjectorType { get; private set; }

        /// <summary>
        /// Gets or sets the detector type.
        /// </summary>
        /// <value>The detector type.</value>
        public NumericalColumnParameter<int> ModuleDetectorType { get; private set; }
        
        /// <summary>
        /// Gets or sets the max column temperature.
        /// </summary>
        /// <value>The column temperature.</value>
        public NumericalColumnParameter<int> MaxColumnTemperature { get; private set; }

        /// <summary>
        /// Gets or sets the module carrier gas.
        /// </summary>
        /// <value>
        /// The module carrier gas.
        /// </value>
        public StringColumnParameter ModuleCarrierGas { get; private set; }

        /// <summary>
        /// Gets or sets the general module information table presenter.
        /// </summary>
        /// <value>
        /// The general module information table presenter.
        /// </value>
        public GeneralModuleInformationTableDataPresenter GeneralModuleInformationTablePresenter { get; private set; }

        /// <summary>
        /// Gets or sets the specific module configuration table presenter.
        /// </summary>
        /// <value>
        /// The specific module configuration table presenter.
        /// </value>
        public SpecificModuleConfigurationTableDataPresenter SpecificModuleConfigurationTablePresenter { get; private set; }

        /// <summary>
        /// Gets or sets the max column rampage step.
        /// </summary>
        /// <value>
        /// The max column rampage step.
        /// </value>
        public NumericalColumnParameter<double> MaxColumnRampageStep { get; private set; }

        /// <summary>
        /// Gets or sets the injector temperature delta.
        /// </summary>
        public NumericalColumnParameter<int> InjectorTemperatureDelta { get; private set; }

        /// <summary>
        /// Gets or sets the column temperature delta.
        /// </summary>
        public NumericalColumnParameter<int> ColumnTemperatureDelta { get; private set; }

        /// <summary>
        /// Gets or sets the column pressuer delta.
        /// </summary>
        public NumericalColumnParameter<int> ColumnPressureDelta { get; private set; }

        /// <summary>
        /// Gets or sets the inject time maximum limit.
        /// </summary>
        public NumericalColumnParameter<int> InjectTimeMaxLimit { get; private set; }
        
        /// <summary>
        /// Set default values for a rowIndex.
        /// </summary>
        /// <param name="rowIndex">
        /// The row index.
        /// </param>
        public void SetDefaultValuesToRow(int rowIndex)
        {
            // Only rows 0 to 3 get a name; any other index skips naming but still has the
            // remaining columns set below.
            switch (rowIndex)
            {
                case 0:
                    this.InstrumentModuleName.SetValueAsEnum(rowIndex, ModuleName.ModuleA);
                    break;
                case 1:
                    this.InstrumentModuleName.SetValueAsEnum(rowIndex, ModuleName.ModuleB);
                    break;
                case 2:
                    this.InstrumentModuleName.SetValueAsEnum(rowIndex, ModuleName.ModuleC);
                    break;
                case 3:
                    this.InstrumentModuleName.SetValueAsEnum(rowIndex, ModuleName.ModuleD);
                    break;
                default:
                    break;
            }

            this.ColumnDescription.SetValue(rowIndex, Nortadex.Drivers.FusionGC.Resource.Resources.NA);
            this.ModuleInjectorType.SetValueAsEnum(rowIndex, InjectorType.None);
            // Rows start as not present, which the presenters use to keep them disabled until a
            // module is reported.
            this.IsModulePresent.SetValue(rowIndex, false);
            this.ModulePresent.SetValue(rowIndex, Nortadex.Drivers.FusionGC.Resource.Resources.No);
            this.MaxColumnTemperature.SetValue(rowIndex, 0);
            this.PartNumber.SetValue(rowIndex, Nortadex.Drivers.FusionGC.Resource.Resources.NA);
            this.ModuleSampleInlet.SetValueAsEnum(rowIndex, SampleInlet.None);
            // -1 is the detector type for a row with no detector information.
            this.ModuleDetectorType.SetValue(rowIndex, -1);
            this.SerialNumber.SetValue(rowIndex, Nortadex.Drivers.FusionGC.Resource.Resources.NA);
            this.ModuleCarrierGas.SetValue(rowIndex, Nortadex.Drivers.FusionGC.Resource.Resources.NA);
            // Each row defaults its maximum column ramp step to 9; the delta and inject time
            // columns receive no default here.
            this.MaxColumnRampageStep.SetValue(rowIndex, 9);
        }
        
        /// <summary>
        /// Prints the information parameters.
        /// </summary>
        /// <param name="printer">The printer.</param>
        public void PrintInformationParameters(IPrinter printer)
        {
            //// UX defines a different Name for PrintReport compared to GC.Standard
            this.GeneralModuleInformationTablePresenter.Table.Name = Nortadex.Drivers.FusionGC.Resource.Resources.ModuleInformation;
            // The table name is set just before printing so the report shows the module
            // information resource title.
            printer.PrintTableParameter(this.GeneralModuleInformationTablePresenter);
        }

        /// <summary>
        /// Prints the configuration parameters.
        /// </summary>
        /// <param name="printer">The printer.</param>
        public void PrintConfigurationParameters(IPrinter printer)
        {
            //// UX defines a different Name for PrintReport compared to GC.Standard
            this.SpecificModuleConfigurationTablePresenter.Table.Name = Nortadex.Drivers.FusionGC.Resource.Resources.ModuleInformationTable;
            // Renamed before printing so the report heading uses the module information table
            // resource.
            printer.PrintTableParameter(this.SpecificModuleConfigurationTablePresenter);
        }
    }
}
