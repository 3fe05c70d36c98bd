/*
 * Mutable pair of text bounds, as built by Bounds<T>.ToStringBounds; the parameterless constructor
 * starts both as empty strings.
 */
namespace Persistent.Drivers.Utilities
{
    public class StringBounds
    {
        public string Min { set; get; }
        public string Max { set; get; }

        public StringBounds(string min, string max)
        {
            Min = min;
            Max = max;
        }

        public StringBounds()
        {
            Min = string.Empty;
            Max = string.Empty;
        }
    }
}
