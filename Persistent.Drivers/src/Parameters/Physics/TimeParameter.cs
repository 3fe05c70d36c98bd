namespace Persistent.Drivers.Parameters.Physics
{
   using System.Collections.Generic;
   using Persistent.Drivers.Utilities.Units;

   /// <summary>
   /// This class describe a time value.
   /// </summary>
   public class TimeParameter : PhysicParameter
   {
      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="identifier">Identifier of the TimeParameter</param>
      /// <param name="name">Name of the TimeParameter</param>
      /// <param name="initialValue">Value of the TimeParameter</param>
      /// <param name="parameterUnit">Unit of this value.</param>
      /// <param name="precision">Precision on this value</param>
      public TimeParameter(string identifier, string name, double initialValue, Unit parameterUnit, int precision)
         : base(identifier, name, initialValue, null, parameterUnit, precision)
      {
         // The order here does not matter for conversion, which uses mTimeUnitToIndex, but the set
         // must match the keys of that dictionary.
         SupportedUnits = new List<Unit>
         {
            Unit.Seconds,
            Unit.Minutes,
         };

         CheckUnit(parameterUnit);
      }

      /// <inheritdoc />
      public override double ConvertTo(double value, Unit from, Unit toUnit)
      {
         // Both units are checked first so that an unsupported unit fails in CheckUnit and not as
         // a dictionary lookup error.
         CheckUnit(from);
         CheckUnit(toUnit);

         var fromIndex = mTimeUnitToIndex[from];
         var toIndex = mTimeUnitToIndex[toUnit];

         // Row is the source unit and column is the target, e.g. 90 seconds times 1/60 gives 1.5
         // minutes, and 2 minutes times 60 gives 120 seconds.
         double result = value * mTimeConversionRate[fromIndex][toIndex];

         return result;
      }

      /// <inheritdoc />
      public override int ConvertPrecision(int precision, Unit unit, Unit toUnit)
      {
         // The source unit is not checked here, so an unsupported unit fails during the dictionary
         // lookup below.
         CheckUnit(toUnit);

         var fromIndex = mTimeUnitToIndex[unit];
         var toIndex = mTimeUnitToIndex[toUnit];
         
         // For example, precision 2 in seconds becomes 3 in minutes, while precision 2 in minutes
         // becomes 1 in seconds.
         int result = precision + mTimePrecision[fromIndex][toIndex];

         // when converting a grand unit into a small unit the precision might be negative.
         // in this case we do not want a negative precision nor an error, we want a 0.
         if (result < 0)
         {
            return 0;
         }

         return result;
      }
      /// <summary>
      /// The indices select the row and column in both tables below, so a new unit needs an entry
      /// here and in both tables.
      /// </summary>
      static Dictionary<Unit, int> mTimeUnitToIndex = new Dictionary<Unit, int>
      {
         { Unit.Seconds, 0 },
         { Unit.Minutes, 1 },
      };

      /// <summary>
      /// Row index is the source unit and column index is the target unit; the diagonal is 1 so
      /// same-unit conversion leaves the value unchanged.
      /// </summary>
      static double[][] mTimeConversionRate = new double[2][]
      {
         new double[2] { 1,         1 / 60.0 },
         new double[2] { 60,        1 },
      };

      /// <summary>
      /// These are the digits added when converting between units: one more digit going from
      /// seconds to minutes, and one fewer going from minutes to seconds.
      /// </summary>
      static int[][] mTimePrecision = new int[2][]
      {
         new int[2] {  0,          1 },
         new int[2] { -1,          0 },
      };
   }
}
