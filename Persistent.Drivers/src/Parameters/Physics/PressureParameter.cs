namespace Persistent.Drivers.Parameters.Physics
{
   using System.Collections.Generic;
   using Persistent.Drivers.Utilities;
   using Persistent.Drivers.Utilities.Units;

   /// <summary>
   /// This class describe a pressure value.
   /// </summary>
   public class PressureParameter : PhysicParameter
   {
      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="identifier">Identifier of the PressureParameter</param>
      /// <param name="name">Name of the PressureParameter</param>
      /// <param name="initialValue">Value of the PressureParameter</param>
      /// <param name="bounds">Bounds of this value. Can be null</param>
      /// <param name="parameterUnit">Unit of this value.</param>
      /// <param name="precision">Precision on this value</param>
      public PressureParameter(string identifier, string name, double initialValue, Bounds<double> bounds, Unit parameterUnit, int precision)
         : base(identifier, name, initialValue, bounds, parameterUnit, precision)
      {
         // This list must exist before CheckUnit runs, because the unit passed in is validated
         // against it.
         SupportedUnits = new List<Unit>
         {
            Unit.Pascal,
            Unit.KPascal,
            Unit.MegaPascal,
            Unit.PSI,
            Unit.Bar,
         };

         // Rejects a unit that is not one of the five pressure units above, so a parameter cannot
         // be built in an unsupported unit.
         CheckUnit(parameterUnit);

         UserDefinedPrecisions = new Dictionary<Unit, int>();
      }

      /// <inheritdoc />
      public override double ConvertTo(double value, Unit from, Unit toUnit)
      {
         double result = PressureConversion.ConvertTo(value, from, toUnit);
         return result;
      }

      /// <inheritdoc />
      public override int ConvertPrecision(int precision, Unit unit, Unit toUnit)
      {
         // A precision the user has set for the target unit wins over the computed conversion and
         // ignores the source precision.
         if (UserDefinedPrecisions.ContainsKey(toUnit))
         {
            return UserDefinedPrecisions[toUnit];
         }

         int result = PressureConversion.ConvertPrecision(precision, unit, toUnit);
         return result;
      }

      /// <summary>
      /// Keyed by target unit; it starts empty, so by default every precision comes from
      /// PressureConversion.
      /// </summary>
      public Dictionary<Unit, int> UserDefinedPrecisions { get; private set; }
   }
}
