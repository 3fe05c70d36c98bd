using System;
using System.Security.Permissions;

namespace Persistent.Drivers.Utilities
{
    /// <summary>
    /// Exception thrown when the unit string passed in the method
    /// was invalid for the requested value.    
    /// </summary>
    [Serializable]
    public class InvalidUnitStringException : DriversException
    {
        /// <summary>
        /// The bad unit string is inserted into the resource message.
        /// </summary>
        public InvalidUnitStringException(string value)
            : base(resources.ExceptionsResources.InvalidUnitStringMessage, value)
        {
        }

        /// <summary>
        /// Keeps the original error as the inner exception.
        /// </summary>
        public InvalidUnitStringException(Exception innerException, string value)
            : base(innerException, resources.ExceptionsResources.InvalidUnitStringMessage, value)
        {
        }
    }
}
