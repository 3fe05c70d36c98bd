namespace Persistent.Drivers.Parameters
{
   using System;

   /// <summary>
   /// Event args for the rows inserted event
   /// </summary>
   public class RowsInsertedEventArgs : EventArgs
   {
      /// <summary>
      /// Default constructor
      /// </summary>
      /// <param name="rowIndex">Index to insert rows at.</param>
      /// <param name="rowCount">The number of rows inserted.</param>
      public RowsInsertedEventArgs(int rowIndex, int rowCount)
      {
         // RowIndex is where the insertion started, and InsertedRowCount rows begin at that index.
         RowIndex = rowIndex;
         InsertedRowCount = rowCount;
      }

      /// <summary>
      /// Gets the number of rows inserted.
      /// </summary>
      public int InsertedRowCount { get; private set; }
      /// <summary>
      /// Gets the index inserted at.
      /// </summary>
      public int RowIndex { get; private set; }
   }
}
