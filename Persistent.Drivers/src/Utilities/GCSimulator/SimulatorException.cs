/*
 * Exception type derived directly from Exception, not DriversException. Its message is
 * string.Format of the message and arguments under the current culture, and the second constructor
 * also keeps the inner exception.
 */
using System;
using System.Globalization;
using System.Security.Permissions;

namespace Persistent.Drivers.Utilities.GCSimulator
{
    [Serializable]
    public class SimulatorException : Exception
    {
        private static string FormatMessage(string message, params object[] args)
        {
            return string.Format(CultureInfo.CurrentCulture, message, args);
        }

        public SimulatorException(string message, params object[] args)
            : base(FormatMessage(message, args))
        {
        }

        public SimulatorException(Exception innerException, string message, params object[] args)
            : base(FormatMessage(message, args), innerException)
        {
        }
    }
}
