namespace Persistent.Drivers.Parameters.Physics
{
   using System;
   using System.Collections.Generic;
   using Persistent.Drivers.Utilities;
   using Persistent.Drivers.Utilities.Units;

   /// <summary>
   /// A column of physical values stored in the unit of its settings parameter, which can be shown
   /// in another unit of the same kind.
   /// </summary>
   public abstract class PhysicColumnParameter : NumericalColumnParameter<double>
   {
      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="settings">The parameter holding the bounds, unit and precision of the column.</param>
      protected PhysicColumnParameter(PhysicParameter settings)
         : base(settings)
      {
      }

      /// <summary>
      /// Units this column can be converted to; set by the derived class.
      /// </summary>
      protected List<Unit> SupportedUnits { get; set; }

      /// <summary>
      /// Converts a value from one unit to another.
      /// </summary>
      public abstract double ConvertTo(double value, Unit from, Unit toUnit);

      /// <summary>
      /// Converts a precision from one unit to another.
      /// </summary>
      public abstract int ConvertPrecision(int precision, Unit unit, Unit toUnit);

      /// <summary>
      /// Gets the precision of the column in the given unit (Unit.None: the column's own unit).
      /// </summary>
      public int ConvertPrecision(Unit toUnit)
      {
         return PhysicSettings.ConvertPrecision(OwnUnitIfNone(toUnit));
      }

      /// <summary>
      /// Gets the bounds of the column in the given unit (Unit.None: the column's own unit),
      /// rounded inward, or null without bounds.
      /// </summary>
      public Bounds<double> ConvertBounds(Unit toUnit)
      {
         return PhysicSettings.ConvertBounds(OwnUnitIfNone(toUnit));
      }

      /// <summary>
      /// Gets the value of a cell as a string in the given unit.
      /// </summary>
      public string ConvertAsString(int rowIndex, Unit toUnit, IFormatProvider culture)
      {
         return PhysicSettings.ConvertAsString(GetValue(rowIndex), Precision, Bounds, Unit, toUnit, culture);
      }

      public override void Accept(IColumnParameterVisitor visitor)
      {
         visitor.Visit(this);
      }

      PhysicParameter PhysicSettings
      {
         get { return SettingsParameter as PhysicParameter; }
      }

      /// <summary>
      /// Unit.None stands for no custom unit (see BuildColumnDescription).
      /// </summary>
      Unit OwnUnitIfNone(Unit toUnit)
      {
         return toUnit == Unit.None ? Unit : toUnit;
      }
   }
}
