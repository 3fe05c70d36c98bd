namespace Persistent.Drivers.Parameters.Physics
{
   using System.Collections.Generic;
   using Persistent.Drivers.Utilities;
   using Persistent.Drivers.Utilities.Units;

   /// <summary>
   /// This class describe a column value.
   /// </summary>
   public class TimeColumnParameter : PhysicColumnParameter
   {
      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="identifier">Identifier of the Column Parameter</param>
      /// <param name="name">Name of the Column Parameter</param>
      /// <param name="bounds">Bounds for the Column Value Parameter. Can be null</param>
      /// <param name="parameterUnit">Unit of the Column Value Parameter.</param>
      /// <param name="precision">Precision of the Column Value Parameter</param>
      public TimeColumnParameter(string identifier, string name, Bounds<double> bounds, Unit parameterUnit, int precision)
         : base(new TimeParameter(identifier, name, bounds != null ? bounds.Min : 0.0d, parameterUnit, precision))
      {
         // Time columns support only the units listed by the inner TimeParameter, which are
         // seconds and minutes.
         SupportedUnits = new List<Unit>((SettingsParameter as TimeParameter).GetSupportedUnitsArray());
         // The inner TimeParameter is built without bounds, so they are set on it here.
         (SettingsParameter as TimeParameter).Bounds = bounds;
      }

      /// <inheritdoc />
      public override double ConvertTo(double value, Unit from, Unit toUnit)
      {
         // Conversion goes through the inner parameter, which validates both units before it looks
         // them up in its tables.
         return (SettingsParameter as TimeParameter).ConvertTo(value, from, toUnit);
      }

      /// <inheritdoc />
      public override int ConvertPrecision(int precision, Unit unit, Unit toUnit)
      {
         // The inner parameter clamps negative results to zero, so a column never reports a
         // negative precision.
         return (SettingsParameter as TimeParameter).ConvertPrecision(precision, unit, toUnit);
      }      
   }
}
