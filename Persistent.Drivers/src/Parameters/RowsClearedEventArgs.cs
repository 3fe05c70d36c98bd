namespace Persistent.Drivers.Parameters
{
   using System;

   /// <summary>
   /// Event args for the rows cleared event
   /// </summary>
   public class RowsClearedEventArgs : EventArgs
   {
      /// <summary>
      /// Default constructor
      /// </summary>
      public RowsClearedEventArgs()
      {
      }
   }
}
