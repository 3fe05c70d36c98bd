namespace Persistent.Drivers.Utilities
{
    using System;
    using System.Globalization;

    /// <summary>
    ///  This class implements the framework formatting methods.
    ///  It provides a common way of doing these conversions.
    /// </summary>
    public static class Formatting
    {
        /// <summary>
        /// Converts a string with the specific CultureInfo format into a specific value.
        /// </summary>
        /// <typeparam name="T">Value type.</typeparam>
        /// <param name="value">String with value.</param>
        /// <param name="culture">Culture info for formatting the string</param>
        /// <returns>Converted value</returns>     
        public static T StringToValue<T>(string value, IFormatProvider culture)
        {
            // Any conversion supported by Convert.ChangeType is allowed, for example a string to
            // an int or a double.
            try
            {
                // A null value gives null for reference types and throws InvalidCastException for
                // value types; that exception is not wrapped.
                return (T)Convert.ChangeType(value, typeof(T), culture);
            }
            catch (FormatException formatException)
            {
                // Text that cannot be parsed, or that is out of range for T, comes back as a
                // FormattingException that keeps the original as its inner exception.
                throw new FormattingException(formatException, value);
            }
            catch (OverflowException formatException)
            {
                throw new FormattingException(formatException, value);
            }
        }


        /// <summary>
        /// Converts a string with the default CultureInfo format into a specific value.
        /// </summary>
        /// <typeparam name="T">Value type.</typeparam>
        /// <param name="value">String with value.</param>
        /// <returns>Converted value</returns>     
        public static T StringToValue<T>(string value)
        {
            // Uses the current culture, so a decimal comma is accepted under cultures that use
            // one.
            return StringToValue<T>(value, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Converts a T value into a string using the specific CultureInfo format with a precision.
        /// </summary>
        /// <typeparam name="T">Value type.</typeparam>
        /// <param name="value">Value to be converted.</param>
        /// <param name="precision">Number of decimals.</param>
        /// <param name="culture">Culture info for format string</param>
        /// <returns>String with the showed value, format just by a precision value and the specific CultureInfo.</returns>
        public static string ValueToString<T>(T value, int precision, IFormatProvider culture)
        {
            // Builds a format such as "{0:0.00}" for precision 2, so 3.14159 becomes "3.14". A
            // precision of 0 leaves a bare "0." pattern, which prints no decimals.
            return string.Format(culture, "{0:0." + new string('0', precision) + "}", value);
        }

        /// <summary>
        /// Converts a T value into a string using the default CultureInfo format with a precision.
        /// </summary>
        /// <typeparam name="T">Value type.</typeparam>
        /// <param name="value">Value to be converted.</param>
        /// <param name="precision">Number of decimals.</param>
        /// <returns>String with the showed value, format just by a precision value and the default CultureInfo.</returns>
        public static string ValueToString<T>(T value, int precision)
        {
            // Uses the current culture's decimal separator.
            return ValueToString(value, precision, CultureInfo.CurrentCulture);
        }
    }
}
