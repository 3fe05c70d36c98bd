namespace Persistent.Drivers.Utilities
{
    using System;
    using System.Globalization;
    using System.Security.Permissions;

    /// <summary>
    /// Exception thrown when the string passed in the method
    /// was malformatted for the desired value.
    /// </summary>
    [Serializable]
    public class FormattingException : DriversException
    {
        /// <summary>
        /// The resource text takes the bad string as its argument.
        /// </summary>
        private static string FormatMessage(string message, params object[] args)
        {
            return string.Format(CultureInfo.CurrentCulture, message, args);
        }
        
        /// <summary>
        /// Constructs an exception in response to malformatted string.
        /// </summary>
        /// <param name="value">String in error.</param>
        public FormattingException(string value)
            : base("{0}", FormatMessage(UtilitiesResources.FormattingException, value))
        {
        }

        public FormattingException(Exception innerException, string value)
            : base(innerException, "{0}", FormatMessage(UtilitiesResources.FormattingException, value))
        {
        }
    }    
}
