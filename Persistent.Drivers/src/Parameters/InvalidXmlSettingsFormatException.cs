namespace Persistent.Drivers.Parameters
{
   using System;
   using Persistent.Drivers.Parameters.resources;
   using Persistent.Drivers.Utilities;

   /// <summary>
   /// Exception to be thrown when the deserialization of the StringToXMLParameter is empty.
   /// </summary>
   [Serializable]
   public class InvalidXmlSettingsFormatException : DriversException
   {
      /// <summary>
      /// errors is passed to the base as an argument for the translated message.
      /// </summary>
      public InvalidXmlSettingsFormatException(string errors)
         : base(TranslatableStringsResources.String_InvalidXmlSettingsFormat, errors)
      {
      }

      /// <summary>
      /// This overload keeps the underlying failure as the inner exception.
      /// </summary>
      public InvalidXmlSettingsFormatException(Exception innerException, string errors)
         : base(innerException, TranslatableStringsResources.String_InvalidXmlSettingsFormat, errors)
      {
      }
   }
}
