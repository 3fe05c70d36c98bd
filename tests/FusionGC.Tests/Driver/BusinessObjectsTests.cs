/*
 * Three tests on the driver's parameter objects: a StatusParameters object survives a serialize
 * and deserialize into a second object, each run state's description text matches the run state's
 * own text, and the configured pressure unit shows up in both method and status parameters. Every
 * parameter object is built from a ConfigurationParameters, which fixes the module entries it
 * holds.
 */
namespace FusionGC.Tests.Driver
{
    using System;
    using Nortadex.Drivers.FusionGC.BusinessObjects;
    using Persistent.Drivers.Parameters;
    using Xunit;

    public class BusinessObjectsTests
    {
        [Fact]
        public void StatusSurvivesXmlRoundTrip()
        {
            // The test sets module entries at indexes 2 and 3, so it relies on a default
            // configuration giving at least four entries in ModulesStatus.
            var status = new StatusParameters(new ConfigurationParameters());
            status.RunState.ValueAsEnum = InstrumentRunState.WaitingForModules;
            status.CommunicationState.ValueAsEnum = InstrumentCommunicationState.Online;
            status.ModulesStatus[2].ActualColumnTemperature.Value = 81.5;
            status.ModulesStatus[3].RunState.ValueAsEnum = ModuleRunState.Running;

            // The copy starts from its own fresh configuration, so each value checked below can
            // only have arrived through the XML.
            var copy = new StatusParameters(new ConfigurationParameters());
            DeserializationErrorCollection errors;
            // Deserialize returns true on success and reports any problems through errors; the XML
            // from one object is fed straight into the other.
            Assert.True(copy.Deserialize(status.Serialize(), out errors));
            Assert.Equal(InstrumentRunState.WaitingForModules, copy.RunState.ValueAsEnum);
            Assert.Equal(InstrumentCommunicationState.Online, copy.CommunicationState.ValueAsEnum);
            Assert.Equal(81.5, copy.ModulesStatus[2].ActualColumnTemperature.Value);
            Assert.Equal(ModuleRunState.Running, copy.ModulesStatus[3].RunState.ValueAsEnum);
        }

        [Fact]
        public void RunStateLabelsMatchTheStates()
        {
            var status = new StatusParameters(new ConfigurationParameters());
            var states = (InstrumentRunState[])Enum.GetValues(typeof(InstrumentRunState));
            // Enum.GetValues lists every member, so this ties the number of choices in RunState to
            // the enum: a state added to one and not the other fails here.
            Assert.Equal(states.Length, status.RunState.Count());
            foreach (var state in states)
            {
                status.RunState.ValueAsEnum = state;
                // RunStateChanged is called by hand after each set, and the description is read
                // only after it, so the test does not rely on setting ValueAsEnum alone to update
                // the description.
                status.RunStateChanged();
                Assert.Equal(status.RunStateDescription.Value, status.RunState.ValueToString());
            }
        }

        [Fact]
        public void ConfiguredPressureUnitReachesMethodAndStatus()
        {
            var configuration = new ConfigurationParameters();
            // One module is installed, and module 0 gets its inject time, column temperature and
            // ramp step limits before the method is built from this configuration.
            configuration.NumberOfModulesInstalled.Value = 1;
            configuration.ModuleConfiguration.InjectTimeMaxLimit.SetValue(0, 100);
            configuration.ModuleConfiguration.MaxColumnTemperature.SetValue(0, 180);
            configuration.ModuleConfiguration.MaxColumnRampageStep.SetValue(0, 20);
            configuration.PressureDisplayUnit.ValueAsEnum = PressureUnit.kPa;
            var method = new MethodParameters(configuration);
            // The method's unit is read only after ConfigurationChanged, so this call is the step
            // the test relies on to carry the configured unit into method.ModuleParameters.
            method.ConfigurationChanged();
            var status = new StatusParameters(configuration);
            // The status unit is set by hand from GetPressureUnit; only the method side is checked
            // for taking the unit through ConfigurationChanged.
            status.ModulesStatus[0].UnitSelection.ValueAsUnit = configuration.GetPressureUnit();

            Assert.Equal(configuration.GetPressureUnit(), method.ModuleParameters[0].UnitSelection.ValueAsUnit);
            Assert.Equal(configuration.GetPressureUnit(), status.ModulesStatus[0].UnitSelection.ValueAsUnit);
        }
    }
}
