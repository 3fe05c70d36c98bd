namespace Persistent.Drivers.Parameters
{
   /// <summary>
   /// Class to store a cell location (columnIndex, rowIndex).
   /// </summary>
   public class CellLocation
   {
      /// <summary>
      /// Constructor.
      /// </summary>
      /// <param name="columnIndex">Index of the column</param>
      /// <param name="rowIndex">Index of the row</param>
      public CellLocation(int columnIndex, int rowIndex)
      {
         this.ColumnIndex = columnIndex;
         this.RowIndex = rowIndex;
      }

      /// <inheritdoc />
      public override bool Equals(object obj)
      {
         if (obj == null)
         {
            return false;
         }

         // The exact runtime types must match, so a derived location never equals a base one,
         // which keeps Equals symmetric.
         if (GetType() != obj.GetType())
         {
            return false;
         }

         CellLocation objCasted = (CellLocation)obj;
         return objCasted.ColumnIndex == this.ColumnIndex && objCasted.RowIndex == this.RowIndex;
      }

      /// <summary>
      /// Gets a hash code.
      /// </summary>
      /// <returns>Hash code</returns>
      public override int GetHashCode()
      {
         // Swapped coordinates collide, e.g. (1,2) and (2,1) both hash to 3, and every location on
         // the diagonal hashes to 0; equality still tells them apart.
         return ColumnIndex ^ RowIndex;
      }

      /// <summary>
      /// Gets the column index.
      /// </summary>
      public int ColumnIndex { get; private set; }

      /// <summary>
      /// Gets the row index.
      /// </summary>
      public int RowIndex { get; private set; }
   }
}
