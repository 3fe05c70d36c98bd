namespace Persistent.Drivers.Utilities
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Converts doubles to integers using banker's rounding.
    /// </summary>
    public static class NumericalConversion
    {
        /// <summary>
        /// Converts a double value to the closest integer value.
        /// When the value lies exactly halfway between two integers,
        /// it is rounded to the even one.
        /// For example:
        /// ConvertDoubleToInteger(0.5) returns 0
        /// ConvertDoubleToInteger(1.5) returns 2
        /// </summary>    
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", Justification="We want the name of the method to be explicit")]
        public static int ConvertDoubleToInteger(this double value)
        {
            // Convert.ToInt32 rounds halves to even and throws OverflowException outside the int
            // range, NaN included.
            return Convert.ToInt32(value);
        }
    }
}
