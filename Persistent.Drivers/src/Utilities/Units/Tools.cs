using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Persistent.Drivers.Utilities.resources;


namespace Persistent.Drivers.Utilities.Units
{
    /// <summary>
    /// Tools for treating units.
    /// </summary>
    public static class Tools
    {
        #region Units

        #region pressure

        /// <summary>
        /// Dictionary that associate pressure unit to its index
        /// </summary>
        private static Dictionary<Unit, int> mPressureUnitToIndex = new Dictionary<Unit, int>()
        {
            {Unit.Pascal, 0},
            {Unit.PascalPerMinute, 0},
            {Unit.KPascal, 1},
            {Unit.KPascalPerMinutes, 1},
            {Unit.PSI, 2},
            {Unit.PSIPerMinutes, 2},
            {Unit.Bar, 3},
            {Unit.BarPerMinute, 3},
            {Unit.MegaPascal, 4},
            {Unit.MegaPascalPerMinute, 4},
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

        #endregion

        /// <summary>
        /// Dictionnary to associate an unit with its string representation.
        /// </summary>
        private static Dictionary<Unit, string> mUnits = new Dictionary<Unit, string>()
        {
            {Unit.None, ""},
            {Unit.DegreeCelsius, UnitsResources.DegreeCelsius},
            {Unit.Volt, UnitsResources.Volt},
            {Unit.mVolt, UnitsResources.mVolt},
            {Unit.mVoltPerMinute, UnitsResources.mVoltPerMinute},
            {Unit.Hertz, UnitsResources.Hertz},
            {Unit.Bar, UnitsResources.Bar},
            {Unit.Pascal, UnitsResources.Pascal},
            {Unit.KPascal, UnitsResources.KPascal},
            {Unit.KPascalPerMinutes, UnitsResources.KPascalPerMinutes},
            {Unit.PSI, UnitsResources.PSI},
            {Unit.PSIPerMinutes, UnitsResources.PSIPerMinutes},
            {Unit.mSeconds, UnitsResources.mSeconds},
            {Unit.Seconds, UnitsResources.Seconds},
            {Unit.Minutes, UnitsResources.Minutes},
            {Unit.Milliliter, UnitsResources.Milliliter},
            {Unit.MilliliterPerMinute, UnitsResources.MilliliterPerMinute},
            {Unit.MilliliterPerSecond, UnitsResources.MilliliterPerSecond},
            {Unit.Percent, UnitsResources.Percent},
            {Unit.Nanometer, UnitsResources.Nanometer},
            {Unit.AbsorbanceUnit, UnitsResources.AbsorbanceUnit},
            {Unit.MbarCompressibilityUnit, UnitsResources.MbarCompressibilityUnit},
            {Unit.MegaPascal, UnitsResources.MegaPascal},
            {Unit.MilliAbsorbanceUnit, UnitsResources.MilliAbsorbanceUnit},
            {Unit.MicroLiter, UnitsResources.Microliter},
            {Unit.Millimeter, UnitsResources.Millimeter},
            {Unit.MilliAbsorbancePerMinuteUnit, UnitsResources.MilliAbsorbancePerMinuteUnit},
            {Unit.DegreeCelsiusPerMinute, UnitsResources.DegreeCelsiusPerMinute},
            {Unit.BarPerMinute, UnitsResources.BarPerMinute},
            {Unit.PascalPerMinute, UnitsResources.PascalPerMinute},
            {Unit.MegaPascalPerMinute, UnitsResources.MegaPascalPerMinute},
            {Unit.Ampere, UnitsResources.Ampere},
            {Unit.mSec, UnitsResources.mSec},
            {Unit.Sec, UnitsResources.Sec},
            {Unit.Ohm, UnitsResources.Ohm},
            {Unit.Microvolt, UnitsResources.Microvolt},
            {Unit.Meter, UnitsResources.Meter},
            {Unit.Micrometer, UnitsResources.Micrometer},
            {Unit.DegreeCelsiusPerSecond, UnitsResources.DegreeCelsiusPerSecond},
            {Unit.MicroLiterPerSecond, UnitsResources.MicroLiterPerSecond},
            {Unit.CentimeterPerSecond, UnitsResources.CentimeterPerSecond},
            {Unit.MilliAmpere, UnitsResources.MilliAmpere},
            {Unit.MilliliterPerMinuteSquared, UnitsResources.MilliLiterPerMinuteSquared},
            {Unit.CentimeterPerMinute, UnitsResources.CentimeterPerMinute},
            {Unit.Counts, UnitsResources.Counts},
        };

        /// <summary>
        /// Returns the associated rate unit
        /// </summary>
        /// <param name="unit">Unit to associate</param>
        /// <returns>The unit converted in the given minutes. Unit.None if not found</returns>
        public static Unit GetCorrespondingRateUnitInMinutes(Unit unit)
        {
            // The map is rebuilt on every call. MilliliterPerMinute maps to its squared rate, so
            // this mapping can be applied twice in a chain.
            Dictionary<Unit, Unit> map = new Dictionary<Unit, Unit>()
            {
                {Unit.Bar, Unit.BarPerMinute},
                {Unit.Pascal, Unit.PascalPerMinute},
                {Unit.MegaPascal, Unit.MegaPascalPerMinute},
                {Unit.mVolt, Unit.mVoltPerMinute},
                {Unit.MilliAbsorbanceUnit, Unit.MilliAbsorbancePerMinuteUnit},
                {Unit.DegreeCelsius, Unit.DegreeCelsiusPerMinute},
                {Unit.KPascal, Unit.KPascalPerMinutes},
                {Unit.PSI, Unit.PSIPerMinutes},
                {Unit.Milliliter, Unit.MilliliterPerMinute},
                {Unit.MilliliterPerMinute, Unit.MilliliterPerMinuteSquared}            
            };

            // Units without a rate counterpart, including rate units themselves, return Unit.None
            // instead of throwing.
            if (map.ContainsKey(unit))
            {
                return map[unit];
            }
            else
            {
                return Unit.None;
            }
        }

        /// <summary>
        /// Gets the string representation of the given <paramref name="unit"/>.
        /// </summary>
        /// <param name="unit">Unit to get the representation of.</param>
        /// <returns>String representing the given <paramref name="unit"/>.</returns>
        public static string UnitToString(this Unit unit)
        {
            // A unit missing from mUnits throws KeyNotFoundException.
            return mUnits[unit];
        }

        /// <summary>
        /// Gets the Unit corresponding to the given <paramref name="value"/>.
        /// </summary>
        /// <param name="value">Value to get the corresponding Unit of.</param>
        /// <returns>Unit corresponding the given <paramref name="value"/>.</returns>
        /// <exception cref="Persistent.Drivers.Utilities.Units.InvalidUnitStringException">The given <paramref name="value"/> doesn't match any Unit.</exception>
        public static Unit StringToUnit(string value)
        {
            // This is a linear search on the resource text, so the result depends on the current
            // UI culture. If two units share a text, the one enumerated first is returned.
            foreach (KeyValuePair<Unit, string> pair in mUnits)
            {
                if (pair.Value == value)
                {
                    return pair.Key;
                }
            }
            // Every unit, including None (whose text is empty), is tried before this is reached.
            throw new InvalidUnitStringException(value);
        }
        #endregion

        #region Pressure

        /// <summary>
        /// Convert a pressure value from one unit to another
        /// </summary>
        /// <typeparam name="T">The type of value to convert (double, float, int...)</typeparam>
        /// <param name="value">The value to convert, expressed in the initial unit</param>
        /// <param name="from">The initial unit</param>
        /// <param name="to">The destination unit</param>
        /// <returns>A pressure value, expressed in the destination unit</returns>
        /// <exception cref="Persistent.Drivers.Utilities.Units.CannotConvertFromToException">The specified units can't be converted, because they aren't pressure units.</exception>
        public static T ConvertPressure<T>(double value, Unit from, Unit to)
        {
            // Check if the units are given
            if (!mPressureUnitToIndex.ContainsKey(from)
                || !mPressureUnitToIndex.ContainsKey(to))
            {
                // Rate units map to the same index as their base unit, so Bar to PSIPerMinutes
                // passes this check and converts with the plain pressure factors.
                throw new CannotConvertFromToException(UnitToString(from), UnitToString(to));
            }

            // Get corresponding index
            int oldIndex = mPressureUnitToIndex[from];
            // Example: 1 PSI to kPa uses row 2, column 1: 1 * 6.894757293 ≈ 6.895.
            int newIndex = mPressureUnitToIndex[to];
            // Convert and return
            return (T)Convert.ChangeType((value * mPressureConversionRate[oldIndex][newIndex]), typeof(T), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Convert a pressure value from one unit to another
        /// </summary>
        /// <param name="value">The value to convert, expressed in the initial unit</param>
        /// <param name="from">The initial unit</param>
        /// <param name="to">The destination unit</param>
        /// <returns>A pressure value, expressed in the destination unit</returns>
        public static double ConvertPressure(double value, Unit from, Unit to)
        {
            return ConvertPressure<double>(value, from, to);
        }

        /// <summary>
        /// Method used to convert pressure value between two units with rounding.
        /// </summary>
        /// <param name="value">The value to convert, expressed in the initial unit</param>
        /// <param name="precision">The number of digits after the decimal point</param>
        /// <param name="bounds">The boundaries of the value range</param>
        /// <param name="from">The initial unit</param>
        /// <param name="to">The destination unit</param>
        /// <returns>A pressure value rounded, expressed in the destination unit</returns>
        /// <exception cref="Persistent.Drivers.Utilities.Units.CannotConvertFromToException">The specified units can't be converted, because they aren't pressure units.</exception>
        public static double ConvertPressure(double value, int precision, Bounds<double> bounds, Unit from, Unit to)
        {
            // Check if the units are given
            if (!mPressureUnitToIndex.ContainsKey(from)
                || !mPressureUnitToIndex.ContainsKey(to))
            {
                // Units are checked before the bounds are converted, so an invalid pair fails here
                // with CannotConvertFromToException.
                throw new CannotConvertFromToException(UnitToString(from), UnitToString(to));
            }

            // Convert the boundaries
            Bounds<double> convertedBounds = ConvertPressureBounds(bounds, from, to, precision);

            // Convert the value
            double convertedValue = ConvertPressure<double>(value, from, to);

            // Check bounds and correction if it's necessary
            int checkBounds = convertedBounds.CheckBounds(convertedValue);

            // The value is clamped to the rounded bounds, so the result always lies inside them.
            if (checkBounds > 0)
            {
                convertedValue = convertedBounds.Max;
            }
            else if (checkBounds < 0)
            {
                convertedValue = convertedBounds.Min;
            }

            // Return the converted value
            return convertedValue;
        }

        /// <summary>
        /// Gets bounds rounded and converted
        /// </summary>
        /// <param name="bounds">Initial bounds</param>
        /// <param name="from">Initial unit</param>
        /// <param name="to">New unit for bounds</param>
        /// <param name="precision">Precision</param>
        /// <returns>Rounded and converted bounds</returns>
        public static Bounds<double> ConvertPressureBounds(Bounds<double> bounds, Unit from, Unit to, int precision)
        {
            // Convert the boundaries
            double newMin = ConvertPressure<double>(bounds.Min, from, to);
            double newMax = ConvertPressure<double>(bounds.Max, from, to);

            // Round the new value
            // First calculate the multiple. It's the number to multiply with to get the correct rounding
            double multiple = Math.Pow(10, precision);
            // Min is rounded up and Max rounded down, so rounded bounds never lie outside the
            // converted range. Example: precision 1, min 0.72 becomes 0.8 and max 14.58 becomes
            // 14.5.
            newMin = Math.Ceiling(newMin * multiple) / multiple;
            // A negative precision gives a multiple below 1 and rounds to tens, hundreds and so
            // on. A narrow range can end up with Min above Max.
            newMax = Math.Floor(newMax * multiple) / multiple;

            // Return a new and rounded boundaries
            return new Bounds<double>(newMin, newMax);
        }

        #endregion
    }
}
