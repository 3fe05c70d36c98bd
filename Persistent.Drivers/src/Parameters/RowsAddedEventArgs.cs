namespace Persistent.Drivers.Parameters
{
   using System;

   /// <summary>
   /// Event args for the rows added event
   /// </summary>
   public class RowsAddedEventArgs : EventArgs
   {
      /// <summary>
      /// Default constructor
      /// </summary>
      /// <param name="rowCount">The number of rows added.</param>
      public RowsAddedEventArgs(int rowCount)
      {
         // This is the number of rows added, not the new total.
         AddedRowCount = rowCount;
      }

      /// <summary>
      /// Gets the number of rows added.
      /// </summary>
      public int AddedRowCount { get; private set; }
   }
}
