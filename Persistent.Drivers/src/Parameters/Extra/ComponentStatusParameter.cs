/*
 * Status enum with four fixed elements whose positions match the index constants: Offline, Ready,
 * NotReady, Error. It has no unit and starts at OfflineIndex. Element texts come from a resource
 * class, so StringToValue matches those resource strings, not the constant names.
 */
using Persistent.Drivers.Utilities.Units;


namespace Persistent.Drivers.Parameters.Extra
{
    public class ComponentStatusParameter : EnumParameter 
    {
        /// <summary>
        /// Reordering the resource array below would require renumbering these constants to match.
        /// </summary>
        public const int OfflineIndex = 0;
        public const int ReadyIndex = 1;
        public const int NotReadyIndex = 2;
        public const int ErrorIndex = 3;

        public ComponentStatusParameter(string identifier, string name)
            : base(identifier, name, Unit.None, new[] {
                Persistent.Drivers.Parameters.resources.TranslatableStringsResources.String_Offline,
                Persistent.Drivers.Parameters.resources.TranslatableStringsResources.String_Ready,
                Persistent.Drivers.Parameters.resources.TranslatableStringsResources.String_NotReady,
                Persistent.Drivers.Parameters.resources.TranslatableStringsResources.String_Error
            },
            OfflineIndex)
        {}
    }
}
