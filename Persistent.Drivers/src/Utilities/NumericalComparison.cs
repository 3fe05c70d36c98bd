namespace Persistent.Drivers.Utilities
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Compares numbers within a tolerance based on the number of decimal places.
    /// </summary>
    public static class NumericalComparison
    {
        /// <summary>
        /// Tells if two numbers are the same, using the current locale.
        /// </summary>
        /// <remarks>This method tells if two numbers are the same given the current locale. To validate this, it uses internally
        /// the compare method. The locale should be correctly set using the CultureInfo class.
        /// </remarks>
        /// <example>
        /// using System.Globalization;
        /// // Set the current culture info to the general english
        /// CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
        /// double value = 1.00001;
        /// double valueToCompare = 1.00002;
        /// bool result = NumericalComparison.AreEqual<double>(value, valueToCompare, 5);
        /// </example>            
        /// <param name="value1">Value to compare</param>         
        /// <param name="value2">Second value to compare</param>           
        /// <param name="precision"> Desired precision in decimal places</param>       
        /// <returns>True if value1 and value2 are the same, false otherwise</returns>
        public static bool AreEqual<T>(T value1, T value2, int precision) where T : IConvertible, IComparable
        {          
            return Compare<T>(value1, value2, precision) == 0;
        }

        /// <summary>
        /// This function compares two values and returns 1 in case value1 > value2 
        /// 0 if value1 == value2 else returns -1.
        /// </summary>
        /// <remarks>This little function allows to compare two values, taking care of dust error comparation, it also takes in
        /// account current locale.</remarks>
        /// <example>
        /// using System.Globalization;
        /// // Set the current culture info to the general english
        /// CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
        /// double value = 1.00001;
        /// double valueToCompare = 1.00002;
        /// int result = NumericalComparison.Compare<double>(value, valueToCompare, 5);
        /// </example>           
        /// <param name="value1">Value to compare</param>         
        /// <param name="value2">Second value to compare</param>           
        /// <param name="precision"> Desired precision in decimal places</param>       
        /// <returns>A 32-bit signed integer indicating the relationship of value1 compared to value2</returns>
        public static int Compare<T>(T value1, T value2, int precision) where T : IConvertible, IComparable
        {            
            // Values are converted to decimal. NaN, infinity and magnitudes beyond the decimal
            // range throw OverflowException.
            decimal decimalValue1 = value1.ToDecimal(CultureInfo.CurrentCulture);            
            decimal decimalValue2 = value2.ToDecimal(CultureInfo.CurrentCulture);
            
            decimal result = decimalValue1 - decimalValue2;
            // The tolerance is half a unit in the last kept place: for precision 5 it is 5e-6, so
            // 1.00001 and 1.00002, which differ by 1e-5, compare as different.
            decimal errorValue = 5.0m * (decimal)(Math.Pow(10, (precision + 1) * -1));

            // The comparison is strict, so a difference of exactly the tolerance is not equal.
            if (Math.Abs(result) < errorValue)            
                return 0;                           
            else
                return Math.Sign(result);                       
        }
    }       
}
