namespace Persistent.Drivers.Utilities
{
    using System;
    using System.Security.Permissions;
    using Persistent.Drivers.Utilities.Units;

    /// <summary>
    /// Exception thrown when the unit passed in the method
    /// was invalid for the requested value.    
    /// </summary>
    [Serializable]
    public class InvalidUnitException : DriversException
    {
        /// <summary>
        /// Reports the unit in the text produced by Tools.UnitToString.
        /// </summary>
        public InvalidUnitException(Unit unit)
            : base(resources.ExceptionsResources.InvalidUnitMessage, Tools.UnitToString(unit))
        {
        }

        /// <summary>
        /// Keeps the original error as the inner exception.
        /// </summary>
        public InvalidUnitException(Exception innerException, Unit unit)
            : base(innerException, resources.ExceptionsResources.InvalidUnitMessage, Tools.UnitToString(unit))
        {
        }
    }
}
