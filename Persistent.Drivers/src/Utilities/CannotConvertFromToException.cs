/*
 * Drivers exception whose message is the CannotConvertFromTo resource text filled with the from
 * and to unit strings. The second constructor also keeps the causing exception.
 */
using System;
using System.Security.Permissions;

namespace Persistent.Drivers.Utilities
{
    [Serializable]
    public class CannotConvertFromToException : DriversException
    {
        public CannotConvertFromToException(string fromUnit, string toUnit)
            : base(resources.ExceptionsResources.CannotConvertFromTo, fromUnit, toUnit)
        {
        }

        public CannotConvertFromToException(Exception innerException, string fromUnit, string toUnit)
            : base(innerException, resources.ExceptionsResources.CannotConvertFromTo, fromUnit, toUnit)
        {
        }
    }
}
