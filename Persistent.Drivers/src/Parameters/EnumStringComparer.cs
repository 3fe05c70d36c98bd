/*
 * Treats two EnumStrings as equal when their texts match, ignoring visibility; a null EnumString
 * argument throws.
 */
using System.Collections.Generic;


namespace Persistent.Drivers.Parameters
{
    public class EnumStringComparer : IEqualityComparer<EnumString>
    {
        public bool Equals(EnumString x, EnumString y)
        {
            return x.Value == y.Value;
        }

        public int GetHashCode(EnumString obj)
        {
            return obj.Value == null ? 0 : obj.Value.GetHashCode();
        }
    }
}
