namespace Persistent.Drivers.Parameters.Extra
{
   using Persistent.Drivers.Parameters.Exceptions;
   using Persistent.Drivers.Utilities.Units;

   /// <summary>
   /// Parameter to select a unit in a list
   /// </summary>
   public class UnitSelectionParameter : EnumParameter
   {
      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="identifier">Identifier of the ListSelectionParameter</param>
      /// <param name="name">Name of the ListSelectionParameter</param>
      /// <param name="elements">List of Units for the selection</param>
      /// <param name="selected">Initial selection (zero base index)</param>
      public UnitSelectionParameter(string identifier, string name, Unit[] elements, int selected)
         : base(identifier, name, Unit.None)
      {
         // The array is kept by reference, and its order defines the enum indices used by Value.
         mUnits = elements;

         string[] unitNames = new string[elements.Length];

         int i = 0;
         foreach (Unit element in elements)
         {
            // Display strings are built in the same order as mUnits, so index i in the enum list
            // maps to mUnits[i].
            unitNames[i++] = Tools.UnitToString(element);
         }

         BuildList(unitNames, selected);
      }

      /// <summary>
      /// Gets or sets the value of the parameter using a unit.
      /// </summary>
      public Unit ValueAsUnit
      {
         get
         {
            // Value is the selected index in mUnits.
            return mUnits[Value];
         }

         set
         {
            // A unit listed more than once always resolves to its first occurrence.
            int index = 0;
            foreach (var unit in mUnits)
            {
               if (value == unit)
               {
                  this.Value = index;
                  return;
               }

               ++index;
            }

            // When the unit is not found, index equals mUnits.Length, so the exception reports an
            // index just past the end.
            throw new EnumIndexOutOfBoundsException(index, mUnits.Length, Name);
         }
      }

      /// <summary>
      /// Private store of units.
      /// </summary>
      private Unit[] mUnits;

   }
}
