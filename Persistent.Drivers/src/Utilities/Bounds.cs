using System;
using System.Globalization;

namespace Persistent.Drivers.Utilities
{
    /// <summary>
    /// Bounds of value
    /// </summary>
    /// <remarks>
    /// Current implementation only supports (Min, Max).
    /// </remarks>
    public class Bounds<T> where T : IConvertible,IComparable
    {
        /// <summary>
        /// Create new instance of Bounds.
        /// </summary>
        /// <param name="min">Minimum bound.</param>
        /// <param name="max">Maximum bound.</param>
        public Bounds(T min, T max) 
        {
            // Min and Max are stored as given; nothing checks that Min is not greater than Max,
            // and with Min above Max every value fails Check.
            Min = min;
            Max = max;
        }

        /// <summary>
        /// Create new instance of Bounds.
        /// </summary>
        /// <param name="bounds">Other bounds used to initialize the new one.</param>
        public Bounds(Bounds<T> bounds)
        {
            Min = bounds.Min;
            Max = bounds.Max;
        }

        /// <summary>
        /// Minimum value.
        /// </summary>
        public T Min { get; private set; }

        /// <summary>
        /// To string output for minimum value
        /// </summary>
        /// <remarks>Might differ on rounding from Min.ToString()</remarks>
        /// <param name="precision">Numbers of digits in fraction part to be shown</param>
        /// <returns>string rep of the min value</returns>
        public string MinToString(int precision)
        {
            // Rounds the minimum up at the given precision, so the printed lower bound never lies
            // below the real one. Example: Min 1.234 at precision 2 scales to 123.4, which is not
            // exact, so ceiling gives 124 and the text is 1.24.
            var factor = Math.Pow(10, precision);
            var value = Min.ToDouble(CultureInfo.InvariantCulture);
            var scaled = value * factor;
            // Values that already round-trip at this precision keep their exact scaled value, so a
            // minimum of 1.5 shown at precision 1 stays 1.5 and is not pushed up by floating-point
            // noise.
            if (Math.Round(scaled) / factor != value)
            {
                scaled = Math.Ceiling(scaled);
            }
            return Formatting.ValueToString(scaled / factor, precision);
        }

        /// <summary>
        /// Maximum value.
        /// </summary>
        public T Max { get; private set; }

        /// <summary>
        /// To string output for maximum value
        /// </summary>
        /// <remarks>Might differ on rounding from Max.ToString()</remarks>
        /// <param name="precision">Numbers of digits in fraction part to be shown</param>
        /// <returns>string rep of the max value</returns>
        public string MaxToString(int precision)
        {
            // Rounds the maximum down, so the printed upper bound never lies above the real one.
            // Example: Max 9.876 at precision 2 scales to 987.6 and floors to 987, giving 9.87.
            var factor = Math.Pow(10, precision);
            var value = Max.ToDouble(CultureInfo.InvariantCulture);
            var scaled = value * factor;
            if (Math.Round(scaled) / factor != value)
            {
                scaled = Math.Floor(scaled);
            }
            return Formatting.ValueToString(scaled / factor, precision);
        }

        /// <summary>
        /// Converts the bounds to strings using the specified number of digits after the decimal point.
        /// Rounding is implementated to keep the validity of bounds.
        /// </summary>
        /// <param name="precision">Numbers of digits in fraction part to be shown</param>
        /// <returns>a string bounds</returns>
        public StringBounds ToStringBounds(int precision)
        {
            // Both ends are rounded inward, so any value typed from these strings passes Check
            // against the numeric bounds.
            return new StringBounds(MinToString(precision), MaxToString(precision));
        }

        /// <summary>
        /// Check if a value is within bounds
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <returns>true if value is within bounds, false otherwise</returns>
        public bool Check(T value)
        {
            return CheckBounds(value) == 0;
        }

        /// <summary>
        /// Check if a value is within bounds
        /// </summary>
        /// <param name="value">The value to check</param>
        /// <returns>Zero if value is within bounds ; positive if value is too big ; negative if value is too small</returns>
        public int CheckBounds(T value)
        {
            // Max is tested first, so when Min is above Max a value above Max reports 1 before the
            // Min test is reached. Both ends are inclusive.
            if (value.CompareTo(Max) > 0)
            {
                //the value is too big
                return 1;
            }
            else if (value.CompareTo(Min) < 0)
            {
                //the value is too small
                return -1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// A test for equality with another object.<see cref="Object.Equals"/> for more information. 
        /// </summary>
        /// <param name="obj">Object to compare with.</param>
        /// <returns>True if this instance is equal to obj; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            var b = obj as Bounds<T>;
            // The null-conditional makes a null or non-Bounds argument compare as false and not
            // throw.
            return (b?.Min.Equals(Min) == true && b.Max.Equals(Max));
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>The hash code for this instance</returns>
        /// <seealso cref="Object.GetHashCode"/>
        public override int GetHashCode()
        {
            // The hash is based on Min and Max, so two Bounds that are Equal hash alike
            // in hashed collections.
            unchecked
            {
                var hash = Min == null ? 0 : Min.GetHashCode();
                return (hash * 397) ^ (Max == null ? 0 : Max.GetHashCode());
            }
        }

    }
}
