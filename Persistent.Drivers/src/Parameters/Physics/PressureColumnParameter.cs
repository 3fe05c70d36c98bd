namespace Persistent.Drivers.Parameters.Physics
{
   using System.Collections.Generic;
   using Persistent.Drivers.Utilities;
   using Persistent.Drivers.Utilities.Units;

   /// <summary>
   /// This class describe a column value.
   /// </summary>
   public class PressureColumnParameter : PhysicColumnParameter
   {
      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="identifier">Identifier of the Column Parameter</param>
      /// <param name="name">Name of the Column Parameter</param>
      /// <param name="bounds">Bounds for the Column Value Parameter. Can be null</param>
      /// <param name="parameterUnit">Unit of the Column Value Parameter.</param>
      /// <param name="precision">Precision of the Column Value Parameter</param>
      public PressureColumnParameter(string identifier, string name, Bounds<double> bounds, Unit parameterUnit, int precision)
         : base(new PressureParameter(identifier, name, bounds != null ? bounds.Min : 0.0d, bounds, parameterUnit, precision))
      {
         // The column offers exactly the units its inner pressure parameter supports, copied into
         // a new list so later changes to one list do not affect the other.
         SupportedUnits = new List<Unit>((SettingsParameter as PressureParameter).GetSupportedUnitsArray());
      }

      /// <inheritdoc />
      public override double ConvertTo(double value, Unit from, Unit toUnit)
      {
         // Conversion is delegated so that user-defined precisions and the conversion rules stay
         // in the single inner parameter.
         return (SettingsParameter as PressureParameter).ConvertTo(value, from, toUnit);
      }

      /// <inheritdoc />
      public override int ConvertPrecision(int precision, Unit unit, Unit toUnit)
      {
         // A precision registered in UserDefinedPrecisions on the inner parameter takes priority
         // over the computed one here.
         return (SettingsParameter as PressureParameter).ConvertPrecision(precision, unit, toUnit);
      }
   }
}
