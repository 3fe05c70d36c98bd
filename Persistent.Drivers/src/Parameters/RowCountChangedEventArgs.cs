namespace Persistent.Drivers.Parameters
{
   using System;

   /// <summary>
   /// Event args for the RowCountChanged event
   /// </summary>
   public class RowCountChangedEventArgs : EventArgs
   {
      /// <summary>
      /// Default constructor
      /// </summary>
      /// <param name="rowCount">New row count</param>
      public RowCountChangedEventArgs(int rowCount)
      {
         RowCount = rowCount;
      }

      /// <summary>
      /// This is the total number of rows after the change, not the number of rows that changed.
      /// </summary>
      public int RowCount { get; private set; }
   }
}
