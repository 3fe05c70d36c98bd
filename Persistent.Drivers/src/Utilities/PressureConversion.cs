using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;

using Persistent.Drivers.Utilities.Units;

namespace Persistent.Drivers.Utilities
{
    /// <summary>
    /// Conversion tools for Pressure. 
    /// </summary>
    public static class PressureConversion
    {
        /// <summary>
        /// Dictionary that associate pressure unit to its index
        /// </summary>
        private static Dictionary<Unit, int> mPressureUnitToIndex = new Dictionary<Unit, int>()
        {
            {Unit.Pascal, 0},
            {Unit.KPascal, 1},
            {Unit.PSI, 2},
            {Unit.Bar, 3},
            {Unit.MegaPascal, 4}
        };

        /// <summary>
        /// Array for the conversion rate between 2 units
        /// </summary>
        private static double[][] mPressureConversionRate = new double[][]
        {
            new double[]{1, 0.001, 0.00014503773773375087, 0.00001, 0.000001},
            new double[]{1000, 1, 0.14503773773375087, 0.01, 0.001},
            new double[]{6894.757293, 6.894757293, 1, 0.06894759086775369, 0.006894759086775369},
            new double[]{100000, 100, 14.50377, 1, 0.1},
            new double[]{1000000, 1000, 145.0377, 10, 1}
        };

        /// <summary>
        /// Array for precision for each couple of unit
        /// </summary>
        private static int[][] mPressurePrecision = new int[][]
        {
            new []{0, 3, 4, 5, 6},
            new []{-3, 0, 1, 2, 3},
            new []{-4, -1, 0, 2, 3},
            new []{-5, -2, -2, 0, 1},
            new []{-6, -3, -3, -1, 0}
        };

        /// <summary>
        /// List of the supported units
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
        private static List<Unit> SupportedUnits = new List<Unit>()
        {
            Unit.Pascal, 
            Unit.KPascal, 
            Unit.MegaPascal, 
            Unit.PSI, 
            Unit.Bar,
        };


        /// <summary>
        /// Checks whether the given unit is a convertible pressure unit.
        /// </summary>
        /// <param name="unit">Pressure unit to check.</param>
        /// <exception cref="InvalidUnitException">The specified unit isn't a convertible pressure unit.</exception>
        private static void CheckUnit(Unit unit)
        {
            // Check if the unit is part of the conversion system
            if (!SupportedUnits.Contains(unit))
            {
                // Only units listed in SupportedUnits pass; any other unit stops the conversion
                // here, before the index lookup.
                throw new InvalidUnitException(unit);
            }
        }

        /// <summary>
        /// Convert a pressure value from one unit to another.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="from">Old unit</param>
        /// <param name="toUnit">Unit to convert</param>
        /// <returns>A pressure value, expressed in the new unit.</returns>
        public static double ConvertTo(double value, Unit from, Unit toUnit)
        {
            // Check the units
            CheckUnit(from);
            // Both units are checked first, so an unsupported unit raises InvalidUnitException
            // rather than a KeyNotFoundException from the index dictionary.
            CheckUnit(toUnit);

            // get unit indices
            int oldIndex = mPressureUnitToIndex[@from];
            // Row is the source unit and column the target, so rate[from][to] multiplies a value
            // in the source unit.
            int newIndex = mPressureUnitToIndex[toUnit];

            // convert the data
            double convertedData = value * mPressureConversionRate[oldIndex][newIndex];
            // Example: 2 Bar to kPa uses row 3, column 1: 2 * 100 = 200.
            return convertedData;
        }

        /// <summary>
        /// Gets the corresponding precision associated with the unit
        /// </summary>
        /// <param name="precision">Initial precision</param>
        /// <param name="unit">Unit for the value</param>
        /// <param name="toUnit">Conversion unit</param>
        /// <returns>The given precision converted in the good unit</returns>
        /// <exception cref="InvalidUnitException">The specified unit isn't a convertible pressure unit.</exception>
        public static int ConvertPrecision(int precision, Unit unit, Unit toUnit)
        {
            // Check the new unit
            CheckUnit(toUnit);
            
            // get unit indices
            int oldIndex = mPressureUnitToIndex[unit];
            // Only the target unit is checked; a source unit missing from the index dictionary
            // throws KeyNotFoundException here instead of InvalidUnitException.
            int newIndex = mPressureUnitToIndex[toUnit];

            // convert the precision
            int convertedPrecision = precision + mPressurePrecision[oldIndex][newIndex];
            // The offset can be negative, for instance going from Pa to kPa adds 3 digits and the
            // reverse removes 3. A result below zero is clamped so a precision count is never
            // negative.
            if (convertedPrecision < 0)
            {
                // Example: precision 1 from MPa to Pa gives 1 + (-6) = -5, which is returned as 0.
                return 0;
            }

            return convertedPrecision;
        }
    }
}
