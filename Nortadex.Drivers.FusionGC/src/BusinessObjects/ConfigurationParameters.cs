namespace Nortadex.Drivers.FusionGC.BusinessObjects
{
    using System;
    using System.Globalization;
    using System.Text.RegularExpressions;
    using Persistent.Drivers.Helpers;
    using Persistent.Drivers.Parameters;
    using Persistent.Drivers.Reporting;
    using Persistent.Drivers.Utilities.Units;

    // Justification: This container class contains all required definitions for parameters.
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = "NDepend")] 
    public class ConfigurationParameters : BaseBusinessObjectContainer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationParameters"/> class.
        /// </summary>
        public ConfigurationParameters()
            : base(
                "ConfigurationParameters",
                Nortadex.Drivers.FusionGC.Resource.GenericResources.DriverName,
                1,
                Nortadex.Drivers.FusionGC.Resource.GenericResources.DriverName,
                Nortadex.Drivers.FusionGC.Resource.GenericResources.ModuleType)
        {
            this.IPAddress = new StringParameter("IPAddress", Nortadex.Drivers.FusionGC.Resource.Resources.IPAddress, "0.0.0.0")
            {
                Description = string.Format(
                                CultureInfo.CurrentCulture,
                                Nortadex.Drivers.FusionGC.Resource.Resources.IPAddressDescription, 
                                System.Environment.NewLine),
                Mask = new Regex(@"^((0|1[0-9]{0,2}|2[0-9]{0,1}|2[0-4][0-9]|25[0-5]|[3-9][0-9]{0,1})\.){3}(0|1[0-9]{0,2}|2[0-9]{0,1}|2[0-4][0-9]|25[0-5]|[3-9][0-9]{0,1})$")                    
            };

            this.PartNumber = new StringParameter(
                "PartNumber",
                Nortadex.Drivers.FusionGC.Resource.Resources.PartNumber,
                Nortadex.Drivers.FusionGC.Resource.Resources.ValueNotSetSymbol);

            this.SerialNumber = new StringParameter(
                "SerialNumber",
                Nortadex.Drivers.FusionGC.Resource.Resources.SerialNumber,
                Nortadex.Drivers.FusionGC.Resource.Resources.ValueNotSetSymbol);

            // Starts at 0, so before the instrument reports its modules no inlet is found, no
            // carrier gas section prints and no aux traces exist.
            this.NumberOfModulesInstalled = new NumericalParameter<int>(
                "NoOfModulesInstalled",
                Nortadex.Drivers.FusionGC.Resource.Resources.ModulesInstalled,
                0,
                Unit.None);

            this.IntegratedSampleConditionerInstalled = new StringParameter(
                "IsIntegratedSampleConditionerInstalled",
                Nortadex.Drivers.FusionGC.Resource.Resources.IntegratedSampleConditionerInstalled,
                Nortadex.Drivers.FusionGC.Resource.Resources.ValueNotSetSymbol);

            this.ModuleConfiguration = new ModuleConfigurationParameters();

            // C2 and C4 each carry a connected flag, while C1 and C3 have none; the print code
            // relies on this to decide whether their gas is shown.
            this.C2ConnectedGas = new BooleanParameter(
                "C2ConnectedToGas",
                Nortadex.Drivers.FusionGC.Resource.Resources.C2ConnectedToGas,
                false,
                Nortadex.Drivers.FusionGC.Resource.Resources.Yes,
                Nortadex.Drivers.FusionGC.Resource.Resources.No);

            this.C4ConnectedGas = new BooleanParameter(
               "C4ConnectedToGas",
               Nortadex.Drivers.FusionGC.Resource.Resources.C4ConnectedToGas,
               false,
               Nortadex.Drivers.FusionGC.Resource.Resources.Yes,
               Nortadex.Drivers.FusionGC.Resource.Resources.No);

            // The display strings follow the CarrierGas order Helium, Hydrogen, Argon, Nitrogen;
            // reordering either the array or the enum mislabels the choice.
            this.C1GasConnector = new EnumParameter<CarrierGas>(
               "C1GasConnector",
               Nortadex.Drivers.FusionGC.Resource.Resources.GasConnectorC1,
               Unit.None,
               new string[] { 
                              Nortadex.Drivers.FusionGC.Resource.Resources.Helium,
                              Nortadex.Drivers.FusionGC.Resource.Resources.Hydrogen, 
                              Nortadex.Drivers.FusionGC.Resource.Resources.Argon,
                              Nortadex.Drivers.FusionGC.Resource.Resources.Nitrogen },
               CarrierGas.Helium);

            this.C2GasConnector = new EnumParameter<CarrierGas>(
               "C2GasConnector",
               Nortadex.Drivers.FusionGC.Resource.Resources.GasConnectorC2,
               Unit.None,
               new string[] { 
                              Nortadex.Drivers.FusionGC.Resource.Resources.Helium,  
                              Nortadex.Drivers.FusionGC.Resource.Resources.Hydrogen,
                              Nortadex.Drivers.FusionGC.Resource.Resources.Argon,
                              Nortadex.Drivers.FusionGC.Resource.Resources.Nitrogen },
                CarrierGas.Helium);

            this.C3GasConnector = new EnumParameter<CarrierGas>(
               "C3GasConnector",
               Nortadex.Drivers.FusionGC.Resource.Resources.GasConnectorC3,
               Unit.None,
               new string[] { 
                              Nortadex.Drivers.FusionGC.Resource.Resources.Helium, 
                              Nortadex.Drivers.FusionGC.Resource.Resources.Hydrogen,
                              Nortadex.Drivers.FusionGC.Resource.Resources.Argon,
                              Nortadex.Drivers.FusionGC.Resource.Resources.Nitrogen },
                CarrierGas.Helium);
            
            this.C4GasConnector = new EnumParameter<CarrierGas>(
               "C4GasConnector",
               Nortadex.Drivers.FusionGC.Resource.Resources.GasConnectorC4,
               Unit.None,
               new string[] { 
                              Nortadex.Drivers.FusionGC.Resource.Resources.Helium,  
                              Nortadex.Drivers.FusionGC.Resource.Resources.Hydrogen,
                              Nortadex.Drivers.FusionGC.Resource.Resources.Argon,
                              Nortadex.Drivers.FusionGC.Resource.Resources.Nitrogen },
                CarrierGas.Helium);
            
            // A true/false twin of the string parameter IntegratedSampleConditionerInstalled; only
            // the string form is printed in the report.
            this.IsIntegratedSampleConditionerInstalled = new BooleanParameter(
                "IsIntegratedSampleConditionerInstalledTrueFalseValue",
                "Is integrated sample conditioner installed",
                false);

            this.IsRemoteIOBoardPresent = new BooleanParameter(
                "IsRemoteIOBoardPresent",
                Nortadex.Drivers.FusionGC.Resource.Resources.RemoteIOBoard,
                false,
                Nortadex.Drivers.FusionGC.Resource.Resources.Installed,
                Nortadex.Drivers.FusionGC.Resource.Resources.NotInstalled);

            // String order must match PressureUnit (PSI first, then kPa), which GetPressureUnit
            // maps to a Unit.
            this.PressureDisplayUnit = new EnumParameter<PressureUnit>(
              "PressureDisplayUnit",
                Nortadex.Drivers.FusionGC.Resource.Resources.PressureUnit,
                Unit.None,
                new string[] { 
                               Nortadex.Drivers.FusionGC.Resource.Resources.PSI, 
                               Nortadex.Drivers.FusionGC.Resource.Resources.KPA },
                PressureUnit.PSI);

            this.RemoteIOBoard = new StringParameter(
               "RemoteIOBoardPresent",
                Nortadex.Drivers.FusionGC.Resource.Resources.RemoteIOBoard,
                Nortadex.Drivers.FusionGC.Resource.Resources.NA);

            this.HostName = new StringParameter(
               "Hostname",
                Nortadex.Drivers.FusionGC.Resource.Resources.HostName,
                string.Empty);

            this.UseIPAddress = new BooleanParameter(
               "UseIPAddress",
                Nortadex.Drivers.FusionGC.Resource.Resources.UseIPAddress,
                true,
                Nortadex.Drivers.FusionGC.Resource.Resources.Yes,
                Nortadex.Drivers.FusionGC.Resource.Resources.No);

            // Every parameter added here belongs to the container; one created above but left out
            // of this list is not part of it.
            this.Add(this.IPAddress);
            this.Add(this.SerialNumber);
            this.Add(this.PartNumber);
            this.Add(this.NumberOfModulesInstalled);
            this.Add(this.IntegratedSampleConditionerInstalled);
            this.Add(this.IsIntegratedSampleConditionerInstalled);
            this.Add(this.IsRemoteIOBoardPresent);
            this.Add(this.PressureDisplayUnit);
            this.Add(this.RemoteIOBoard);
            this.Add(this.ModuleConfiguration);
            this.Add(this.C1GasConnector);
            this.Add(this.C2ConnectedGas);
            this.Add(this.C2GasConnector);
            this.Add(this.C3GasConnector);
            this.Add(this.C4ConnectedGas);
            this.Add(this.C4GasConnector);
            this.Add(this.UseIPAddress);
            this.Add(this.HostName);
        }

        /// <summary>
        /// Gets or sets the pressure display unit.
        /// </summary>
        /// <value>
        /// The pressure display unit.
        /// </value>
        public EnumParameter<PressureUnit> PressureDisplayUnit { get; private set; }

        /// <summary>
        /// Gets or sets the IP address.
        /// </summary>
        /// <value> The IP address. </value>
        public StringParameter IPAddress { get; private set; }

        /// <summary>
        /// Gets or sets the PartNumber.
        /// </summary>
        /// <value> The PartNumber. </value>
        public StringParameter PartNumber { get; private set; }

        /// <summary>
        /// Gets or sets the SerialNumber.
        /// </summary>
        /// <value> The SerialNumber. </value>
        public StringParameter SerialNumber { get; private set; }

        /// <summary>
        /// Gets or sets the NumberOfModulesInstalled.
        /// </summary>
        /// <value> The NumberOfModulesInstalled. </value>
        public NumericalParameter<int> NumberOfModulesInstalled { get; private set; }

        /// <summary>
        /// Gets or sets the IsIntegratedSampleConditionerInstalled.
        /// </summary>
        /// <value>
        /// The IsIntegratedSampleConditionerInstalled.
        /// </value>
        public StringParameter IntegratedSampleConditionerInstalled { get; private set; }

        /// <summary>
        /// Gets or sets the  configuration of the Modules.
        /// </summary>
        /// <value> The Module Configuration. </value>
        public ModuleConfigurationParameters ModuleConfiguration { get; private set; }

        /// <summary>
        /// Gets or sets the Carrier gas for Module 1.
        /// </summary>
        /// <value> The Carrier Gas for Module 1. </value>
        public EnumParameter<CarrierGas> C1GasConnector { get; private set; }

        /// <summary>
        /// Gets or sets the Carrier gas for Module 2.
        /// </summary>
        /// <value> The Carrier Gas for Module 2. </value>
        public EnumParameter<CarrierGas> C2GasConnector { get; private set; }

        /// <summary>
        /// Gets or sets the Carrier gas for Module 3.
        /// </summary>
        /// <value> The Carrier Gas for Module 3. </value>
        public EnumParameter<CarrierGas> C3GasConnector { get; private set; }

        /// <summary>
        /// Gets or sets the Carrier gas for Module 4.
        /// </summary>
        /// <value> The Carrier Gas for Module 4. </value>
        public EnumParameter<CarrierGas> C4GasConnector { get; private set; }

        /// <summary>
        /// Gets or sets the C2ConnectedGas.
        /// </summary>
        /// <value> The C2ConnectedGas. </value>
        public BooleanParameter C2ConnectedGas { get; private set; }

        /// <summary>
        /// Gets or sets the C4ConnectedGas.
        /// </summary>
        /// <value> The C4ConnectedGas. </value>
        public BooleanParameter C4ConnectedGas { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is integrated sample conditioner installed.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is integrated sample conditioner installed; otherwise, <c>false</c>.
        /// </value>
        public BooleanParameter IsIntegratedSampleConditionerInstalled { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is remote I/O board present.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is remote I/O board present; otherwise, <c>false</c>.
        /// </value>
        public BooleanParameter IsRemoteIOBoardPresent { get; private set; }

        /// <summary>
        /// Gets or sets the RemoteIOBoard.
        /// </summary>
        /// <value> The RemoteIOBoard. </value>
        public StringParameter RemoteIOBoard { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether IP address will used.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [use IP Address]; otherwise, <c>false</c>.
        /// </value>
        public BooleanParameter UseIPAddress { get; private set; }
        
        /// <summary>
        /// Gets or sets the Host Name.
        /// </summary>
        /// <value>
        /// The Host Name.
        /// </value>
        public StringParameter HostName { get; private set; }

        /// <summary>
        /// Get the resource string for a carrier gas.
        /// </summary>
        /// <param name="carrierGas">The carrier gas.</param>
        /// <returns>
        /// Resource string for a carrier gas.
        /// </returns>
        public static string GetResourceStringForCarrierGas(CarrierGas carrierGas)
        {
            string carrierGasResourceString = string.Empty;
            // An unlisted CarrierGas value falls to the default and returns an empty string rather
            // than throwing.
            switch (carrierGas)
            {
                case CarrierGas.Helium:
                    carrierGasResourceString = Nortadex.Drivers.FusionGC.Resource.Resources.Helium;
                    break;
                case CarrierGas.Hydrogen:
                    carrierGasResourceString = Nortadex.Drivers.FusionGC.Resource.Resources.Hydrogen;
                    break;
                case CarrierGas.Argon:
                    carrierGasResourceString = Nortadex.Drivers.FusionGC.Resource.Resources.Argon;
                    break;
                case CarrierGas.Nitrogen:
                    carrierGasResourceString = Nortadex.Drivers.FusionGC.Resource.Resources.Nitrogen;
                    break;
                default:
                    break;
            }

            return carrierGasResourceString;
        }

        /// <summary>
        /// Determines whether any Module Type has a Sample BackInlet and a sample inlet heater and therefore the sample inlet heater has to be displayed or not
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is sample inlet heater present] [the specified config param]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsSampleInletHeaterPresent()
        {   
            // Only the front inlet counts for the heater; a configuration with rear inlets alone
            // reports no heater.
            return this.IsFrontInletPresent();
        }

        /// <summary>
        /// Check if Rear inlet is present.
        /// </summary>
        /// <returns>True if Rear inlet is present else false.</returns>
        public bool IsRearInletPresent()
        {
            bool isPresent = false;

            // Only the first NumberOfModulesInstalled rows are scanned, so defaults in unused rows
            // never count as an inlet.
            for (int i = 0; i < this.NumberOfModulesInstalled.Value; i++)
            {
                if (SampleInlet.Rear == this.ModuleConfiguration.ModuleSampleInlet.GetValueAsEnum(i))
                {
                    isPresent = true;
                    break;
                }
            }

            return isPresent;
        }

        /// <summary>
        /// Check if Front inlet is present.
        /// </summary>
        /// <returns>True if Front inlet is present else false.</returns>
        public bool IsFrontInletPresent()
        {
            bool isPresent = false;

            for (int i = 0; i < this.NumberOfModulesInstalled.Value; i++)
            {
                if (SampleInlet.Front == this.ModuleConfiguration.ModuleSampleInlet.GetValueAsEnum(i))
                {
                    isPresent = true;
                    break;
                }
            }

            return isPresent;
        }

        /// <summary>
        /// Get value of PressureDisplayUnit as Unit.
        /// </summary>
        /// <returns>Value of PressureDisplayUnit as Unit.</returns>
        public Unit GetPressureUnit()
        {
            // Any value other than PSI is treated as kPa.
            if (PressureUnit.PSI == this.PressureDisplayUnit.ValueAsEnum)
            {
                return Unit.PSI;
            }
            else
            {
                return Unit.KPascal;
            }
        }

        /// <summary>
        /// Prints the specified Report.
        /// </summary>
        /// <param name="printer">The printer.</param>
        /// <returns>
        /// Report of printed parameters.
        /// </returns>
        protected override string Print(IPrinter printer)
        {
            printer.StartSection(
                "CommunicationSettings",
                Nortadex.Drivers.FusionGC.Resource.Resources.CommunicationSettings);

            // Only the active address form is printed: the IP address when UseIPAddress is set,
            // otherwise the host name.
            if (this.UseIPAddress.Value)
            {
                printer.PrintParameter(this.IPAddress);
            }
            else
            {
                printer.PrintParameter(this.HostName);
            }

            printer.EndSection();

            printer.StartSection(
                "InstrumentInformation",
                Nortadex.Drivers.FusionGC.Resource.Resources.InstrumentInformation);

            printer.PrintParameter(this.PartNumber);
            printer.PrintParameter(this.SerialNumber);
            printer.PrintParameter(this.NumberOfModulesInstalled);
            printer.PrintParameter(this.IntegratedSampleConditionerInstalled);
            printer.PrintParameter(this.RemoteIOBoard);
            printer.EndSection();

            // Sections print in a fixed order: communication, instrument, module information,
            // pressure unit, carrier gas, then module configuration.
            this.ModuleConfiguration.PrintInformationParameters(printer);

            // An untitled section gives the pressure unit its own block between the two module
            // tables.
            printer.StartSection(string.Empty, string.Empty);
            printer.PrintParameter(this.PressureDisplayUnit);
            printer.EndSection();

            PrintCarrierGasSection(printer);

            this.ModuleConfiguration.PrintConfigurationParameters(printer);

            return printer.Report;
        }

        /// <summary>
        /// Prints the audit trail.
        /// </summary>
        /// <typeparam name="T">Type of new or old parameters</typeparam>
        /// <param name="printer">The printer.</param>
        /// <param name="oldParameters">The old parameters.</param>
        /// <param name="newParameters">The new parameters.</param>
        /// <returns>
        /// Report of printed parameters.
        /// </returns>
        protected override string PrintAuditTrail<T>(IAuditTrailPrinter printer, T oldParameters, T newParameters)
        {
            // Both casts give null for any other type, and the next line would then throw
            // NullReferenceException.
            ConfigurationParameters oldConfig = oldParameters as ConfigurationParameters;
            ConfigurationParameters newConfig = newParameters as ConfigurationParameters;

            //Print UseIPAddress.
            printer.PrintAuditTrailIfParameterChanged(
                Nortadex.Drivers.FusionGC.Resource.Resources.CommunicationSettings,
                oldConfig.UseIPAddress,
                newConfig.UseIPAddress);

            // Print IP Address or Hostname grouping everything together under CommunicationSettings section.
            if (newConfig.UseIPAddress.Value)
            {
                printer.PrintAuditTrailIfParameterChanged(
                    Nortadex.Drivers.FusionGC.Resource.Resources.CommunicationSettings,
                    oldConfig.IPAddress,
                    newConfig.IPAddress);
            }
            else
            {
                printer.PrintAuditTrailIfParameterChanged(
                    Nortadex.Drivers.FusionGC.Resource.Resources.CommunicationSettings,
                    oldConfig.HostName,
                    newConfig.HostName);
            }

            return printer.Report;
        }

        /// <summary>
        /// Prints the carrier gas section.
        /// </summary>
        /// <param name="printer">The printer.</param>
        private void PrintCarrierGasSection(IPrinter printer)
        {
            // With 0 modules the whole carrier gas section is left out; each further module adds
            // its connector, e.g. 3 modules print C1, the C2 flag (and C2 gas if connected) and
            // C3.
            if (this.NumberOfModulesInstalled.Value > 0)
            {
                printer.StartSection(
                    "CarrierGasConfiguration",
                    Nortadex.Drivers.FusionGC.Resource.Resources.CarrierGasConfiguration);
                printer.PrintParameter(this.C1GasConnector);

                // C2 and C4 gases print only when their connected flag is set; C1 and C3 always
                // print once their module exists.
                if (this.NumberOfModulesInstalled.Value > 1)
                {
                    printer.PrintParameter(this.C2ConnectedGas);

                    if (this.C2ConnectedGas.Value)
                    {
                        printer.PrintParameter(this.C2GasConnector);
                    }
                }

                if (this.NumberOfModulesInstalled.Value > 2)
                {
                    printer.PrintParameter(this.C3GasConnector);
                }

                if (this.NumberOfModulesInstalled.Value > 3)
                {
                    printer.PrintParameter(this.C4ConnectedGas);

                    if (this.C4ConnectedGas.Value)
                    {
                        printer.PrintParameter(this.C4GasConnector);
                    }
                }

                printer.EndSection();
            }
        }
    }
}
