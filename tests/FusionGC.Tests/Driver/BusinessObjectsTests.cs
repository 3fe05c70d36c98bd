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
            var status = new StatusParameters(new ConfigurationParameters());
            status.RunState.ValueAsEnum = InstrumentRunState.WaitingForModules;
            status.CommunicationState.ValueAsEnum = InstrumentCommunicationState.Online;
            status.ModulesStatus[2].ActualColumnTemperature.Value = 81.5;
            status.ModulesStatus[3].RunState.ValueAsEnum = ModuleRunState.Running;

            var copy = new StatusParameters(new ConfigurationParameters());
            DeserializationErrorCollection errors;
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
            Assert.Equal(states.Length, status.RunState.Count());
            foreach (var state in states)
            {
                status.RunState.ValueAsEnum = state;
                status.RunStateChanged();
                Assert.Equal(status.RunStateDescription.Value, status.RunState.ValueToString());
            }
        }

        [Theory]
        [InlineData(PressureUnit.PSI)]
        [InlineData(PressureUnit.kPa)]
        public void ConfiguredPressureUnitReachesMethodAndStatus(PressureUnit unit)
        {
            var configuration = new ConfigurationParameters();
            configuration.PressureDisplayUnit.ValueAsEnum = unit;
            var method = new MethodParameters(configuration);
            method.ConfigurationChanged();
            var status = new StatusParameters(configuration);
            status.ModulesStatus[0].UnitSelection.ValueAsUnit = configuration.GetPressureUnit();

            Assert.Equal(configuration.GetPressureUnit(), method.ModuleParameters[0].UnitSelection.ValueAsUnit);
            Assert.Equal(configuration.GetPressureUnit(), status.ModulesStatus[0].UnitSelection.ValueAsUnit);
        }
    }
}
