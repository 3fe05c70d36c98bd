namespace Persistent.Drivers.Parameters.Physics
{
   using System;
   using System.Collections.Generic;
   using Persistent.Drivers.Utilities;
   using Persistent.Drivers.Utilities.Units;

   /// <summary>
   /// A physical value stored in one unit, which can be shown in another unit of the same kind.
   /// </summary>
   public abstract class PhysicParameter : NumericalParameter<double>
   {
      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="identifier">Identifier of the parameter</param>
      /// <param name="name">Name of the parameter</param>
      /// <param name="initialValue">Value of the parameter</param>
      /// <param name="bounds">Bounds of this value. Can be null</param>
      /// <param name="parameterUnit">Unit of this value.</param>
      /// <param name="precision">Precision on this value</param>
      protected PhysicParameter(string identifier, string name, double initialValue, Bounds<double> bounds, Unit parameterUnit, int precision)
         : base(identifier, name, initialValue, bounds, parameterUnit, precision)
      {
      }

      /// <summary>
      /// Units this parameter can be converted to; set by the derived class.
      /// </summary>
      protected List<Unit> SupportedUnits { get; set; }

      /// <summary>
      /// Checks that the unit is supported.
      /// </summary>
      /// <exception cref="InvalidUnitException">The unit isn't in SupportedUnits.</exception>
      protected void CheckUnit(Unit unit)
      {
         if (!SupportedUnits.Contains(unit))
         {
            throw new InvalidUnitException(unit);
         }
      }

      /// <summary>
      /// Gets a copy of the supported units.
      /// </summary>
      public Unit[] GetSupportedUnitsArray()
      {
         return SupportedUnits.ToArray();
      }

      /// <summary>
      /// Converts a value from one unit to another.
      /// </summary>
      public abstract double ConvertTo(double value, Unit from, Unit toUnit);

      /// <summary>
      /// Converts a precision from one unit to another.
      /// </summary>
      public abstract int ConvertPrecision(int precision, Unit unit, Unit toUnit);

      /// <summary>
      /// Gets the precision of this parameter in the given unit.
      /// </summary>
      public int ConvertPrecision(Unit toUnit)
      {
         return ConvertPrecision(Precision, Unit, toUnit);
      }

      /// <summary>
      /// Gets the bounds of this parameter in the given unit, rounded inward at the converted
      /// precision, or null without bounds.
      /// </summary>
      public Bounds<double> ConvertBounds(Unit toUnit)
      {
         return ConvertBounds(Bounds, Unit, toUnit, ConvertPrecision(toUnit));
      }

      /// <summary>
      /// Gets the value of this parameter as a string in the given unit.
      /// </summary>
      public string ConvertAsString(Unit toUnit, IFormatProvider culture)
      {
         return ConvertAsString(Value, Precision, Bounds, Unit, toUnit, culture);
      }

      /// <summary>
      /// Converts a value to a string in another unit, at the converted precision and kept within
      /// the converted bounds.
      /// </summary>
      public string ConvertAsString(double value, int precision, Bounds<double> bounds, Unit from, Unit toUnit, IFormatProvider culture)
      {
         int convertedPrecision = ConvertPrecision(precision, from, toUnit);
         double convertedValue = ConvertTo(value, from, toUnit);

         if (bounds != null)
         {
            Bounds<double> convertedBounds = ConvertBounds(bounds, from, toUnit, convertedPrecision);
            int checkBounds = convertedBounds.CheckBounds(convertedValue);
            if (checkBounds > 0)
            {
               convertedValue = convertedBounds.Max;
            }
            else if (checkBounds < 0)
            {
               convertedValue = convertedBounds.Min;
            }
         }

         return Formatting.ValueToString(convertedValue, convertedPrecision, culture);
      }

      /// <summary>
      /// Converts bounds, rounding the minimum up and the maximum down at the given precision.
      /// </summary>
      Bounds<double> ConvertBounds(Bounds<double> bounds, Unit from, Unit toUnit, int precision)
      {
         if (bounds == null)
         {
            return null;
         }

         double multiple = Math.Pow(10, precision);
         double newMin = Math.Ceiling(ConvertTo(bounds.Min, from, toUnit) * multiple) / multiple;
         double newMax = Math.Floor(ConvertTo(bounds.Max, from, toUnit) * multiple) / multiple;
         return new Bounds<double>(newMin, newMax);
      }
   }
}
