/*
 * String constants that name status parameters in XML, in two groups split by the blank line:
 * general status values first, then per-module values, as the summary below says. Each value
 * spells exactly the same text as its constant's name, so a constant can be found by its string
 * and the other way round.
 */
namespace Nortadex.Drivers.FusionGC.Helper
{
    /// <summary>
    /// XML identifiers of the status parameters; the first group belongs to
    /// <see cref="BusinessObjects.StatusParameters"/>, the second to <see cref="BusinessObjects.ModuleStatusParameters"/>.
    /// </summary>
    internal static class Identifiers
    {
        /// <summary>
        /// The four module status identifiers differ only in their letter, A to D.
        /// </summary>
        public const string ModuleAStatus = "ModuleAStatus";
        public const string ModuleBStatus = "ModuleBStatus";
        public const string ModuleCStatus = "ModuleCStatus";
        public const string ModuleDStatus = "ModuleDStatus";
        /// <summary>
        /// The value matches the constant name exactly, spelling included. The string, not the
        /// constant name, is what names the parameter.
        /// </summary>
        public const string EllapsedRuntime = "EllapsedRuntime";
        public const string TotalRuntime = "TotalRuntime";
        public const string ActualInletTemperature = "ActualInletTemperature";
        public const string SetInletTemperature = "SetInletTemperature";
        /// <summary>
        /// This group has its own header identifier, separate from ModuleStatusHeaderParameter in
        /// the second group.
        /// </summary>
        public const string StatusHeaderParameter = "StatusHeaderParameter";
        public const string CommunicationState = "CommunicationState";
        public const string RunState = "RunState";
        /// <summary>
        /// The two description identifiers come after their state identifiers and differ from them
        /// only by the Description suffix.
        /// </summary>
        public const string RunStateDescription = "RunStateDescription";
        public const string CommunicationStateDescription = "CommunicationStateDescription";

        /// <summary>
        /// First identifier of the second group, the one used by ModuleStatusParameters.
        /// </summary>
        public const string Module = "Module";
        public const string FlowManifoldHeater = "FlowManifoldHeater";
        public const string InjectorTemperature = "InjectorTemperature";
        public const string InjectorTemperatureSetpoint = "InjectorTemperatureSetpoint";
        public const string ExternalColumnTemperature = "ExternalColumnTemperature";
        /// <summary>
        /// Actual and set values come in pairs here, as the column head pressure pair does below.
        /// </summary>
        public const string ActualColumnTemperature = "ActualColumnTemperature";
        public const string SetColumnTemperature = "SetColumnTemperature";
        public const string TCDTemperature = "TCDTemperature";
        public const string UnitSelection = "UnitSelection";
        public const string ActualColumnHeadPressure = "ActualColumnHeadPressure";
        public const string SetColumnHeadPressure = "SetColumnHeadPressure";
        public const string ModuleStatusHeaderParameter = "ModuleStatusHeaderParameter";
        public const string IsModuleOnline = "IsModuleOnline";
        public const string IsModuleRunning = "IsModuleRunning";
    }
}
