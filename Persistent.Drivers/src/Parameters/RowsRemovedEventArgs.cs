namespace Persistent.Drivers.Parameters
{
   using System;

   /// <summary>
   /// Event args for the rows removed event
   /// </summary>
   public class RowsRemovedEventArgs : EventArgs
   {
      /// <summary>
      /// Default constructor
      /// </summary>
      /// <param name="rowIndex">Index to remove rows at.</param>
      /// <param name="rowCount">The number of rows removed.</param>
      public RowsRemovedEventArgs(int rowIndex, int rowCount)
      {
         // RowIndex is where the removal started, and RemovedRowCount rows are taken out from that
         // index.
         RowIndex = rowIndex;
         RemovedRowCount = rowCount;
      }

      /// <summary>
      /// Gets the index removed at.
      /// </summary>
      public int RowIndex { get; private set; }
      /// <summary>
      /// Gets the number of rows removed.
      /// </summary>
      public int RemovedRowCount { get; private set; }
   }
}
