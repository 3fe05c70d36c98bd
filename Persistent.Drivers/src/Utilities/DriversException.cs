namespace Persistent.Drivers.Utilities
{
    using System;
    using System.Globalization;
    using System.Security.Permissions;

    /// <summary>
    /// This base class is the root class for all Drivers Exceptions
    /// It should not be used as a standalone class
    /// This means that all errors that can happen inside the Drivers can be tracked to this very exception
    /// </summary>
    [Serializable]
    public class DriversException : Exception
    {
        /// <summary>
        /// Formats with the current culture. Braces in the message that have no matching argument
        /// make string.Format throw.
        /// </summary>
        private static string FormatMessage(string message, params object[] args)
        {
            return string.Format(CultureInfo.CurrentCulture, message, args);
        }

        /// <summary>
        /// The message is a composite format string filled from args.
        /// </summary>
        public DriversException(string message, params object[] args)
            : base(FormatMessage(message, args))
        {
        }

        public DriversException(Exception innerException, string message, params object[] args)
            : base(FormatMessage(message, args), innerException)
        {
        }
    }
}
