namespace Persistent.Drivers.Parameters
{
   using System;

   /// <summary>
   /// Event args for the columns cleared event
   /// </summary>
   public class ColumnsClearedEventArgs : EventArgs
   {
      /// <summary>
      /// Default constructor
      /// </summary>
      public ColumnsClearedEventArgs()
      {
      }
   }
}
