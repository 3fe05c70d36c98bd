/*
 * Defines the exceptions the parameter code raises when a value, index or string is rejected, and
 * one for an element missing from serialized XML. Most of them derive from
 * InvalidParameterException, which keeps the name of the rejected parameter. Each type has a pair
 * of constructors that differ only by an optional inner exception, and both pass a resource
 * message and its format arguments on to DriversException. The out-of-bounds and enum-index types
 * also keep the rejected value and its limits as properties, and they add these to GetObjectData
 * under fixed keys after the base data.
 */
using Persistent.Drivers.Parameters.resources;
using Persistent.Drivers.Utilities;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using rsc = Persistent.Drivers.Parameters.resources.ExceptionsResources;

namespace Persistent.Drivers.Parameters.Exceptions
{
    /// <summary>
    /// Base class for parameter validation failures. ParameterName holds the name passed to either
    /// constructor, and the message and arguments go unchanged to DriversException.
    /// </summary>
    [Serializable]
    public class InvalidParameterException : DriversException
    {
        public InvalidParameterException(string parameterName, string message, params object[] args)
            : base(message, args)
        {
            ParameterName = parameterName;
        }

        public InvalidParameterException(Exception innerException, string parameterName, string message, params object[] args)
            : base(innerException, message, args)
        {
            ParameterName = parameterName;
        }

        #region ICustomSerializable Members

        /// <summary>
        /// Only the constructors set this here, but the protected setter lets derived types
        /// overwrite it.
        /// </summary>
        public string ParameterName
        {
            get;
            protected set;
        }

        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Written under the key ParameterName, after the base class has added its own entries.
            info.AddValue("ParameterName", ParameterName);
        }

        #endregion
    }

    /// <summary>
    /// The message arguments are the rejected value followed by the bound's minimum and maximum.
    /// For example, value 150 with bounds 0..100 formats with 150, 0 and 100. The deserialization
    /// visitor catches this type before other DriversException types so that it can clamp the value
    /// instead of reporting an error.
    /// </summary>
    [Serializable]
    public class OutOfBoundsException<T> : InvalidParameterException where T : IConvertible, IComparable
    {
        public OutOfBoundsException(T value, Bounds<T> bounds, string parameterName)
            : base(parameterName, rsc.OutOfBoundsMessage, value, bounds.Min, bounds.Max)
        {
            Bounds = bounds;
            Value = value;
        }

        public OutOfBoundsException(Exception innerException, T value, Bounds<T> bounds, string parameterName)
            : base(innerException, parameterName, rsc.OutOfBoundsMessage, value, bounds.Min, bounds.Max)
        {
            Bounds = bounds;
            Value = value;
        }

        #region ICustomSerializable Members

        public Bounds<T> Bounds
        {
            get;
            private set;
        }
        public T Value
        {
            get;
            private set;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Min, Max and Value are stored one by one with typeof(T) as the declared type. The
            // Bounds object itself is not stored.
            info.AddValue("Min", Bounds.Min, typeof(T));
            info.AddValue("Max", Bounds.Max, typeof(T));
            info.AddValue("Value", Value, typeof(T));
        }

        #endregion
    }

    /// <summary>
    /// Reuses the out-of-bounds message, passing the literal string "0" as the minimum and count as
    /// the maximum. Index 7 with count 5 therefore formats with 7, "0" and 5.
    /// </summary>
    [Serializable]
    public class EnumIndexOutOfBoundsException : InvalidParameterException
    {
        public EnumIndexOutOfBoundsException(int index, int count, string parameterName)
            : base(parameterName, rsc.OutOfBoundsMessage, index, "0", count)
        {
            Count = count;
            Index = index;
        }

        public EnumIndexOutOfBoundsException(Exception innerException, int index, int count, string parameterName)
            : base(innerException, parameterName, rsc.OutOfBoundsMessage, index, "0", count)
        {
            Count = count;
            Index = index;
        }

        #region ICustomSerializable Members

        public int Count
        {
            get;
            private set;
        }
        public int Index
        {
            get;
            private set;
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Count", Count, typeof(int));
            info.AddValue("Index", Index, typeof(int));
        }

        #endregion
    }

    /// <summary>
    /// Unlike the sibling types, these constructors take the parameter name before the value, and
    /// they pass both the value and the name as message arguments.
    /// </summary>
    [Serializable]
    public class InvalidStringException : InvalidParameterException
    {
        public InvalidStringException(string parameterName, string value)
            : base(parameterName, rsc.InvalidStringExceptionMessage, value, parameterName)
        {
        }

        public InvalidStringException(Exception innerException, string parameterName, string value)
            : base(innerException, parameterName, rsc.InvalidStringExceptionMessage, value, parameterName)
        {
        }
    }

    [Serializable]
    public class InvalidNumericalStringException : InvalidParameterException
    {
        public InvalidNumericalStringException(string value, string parameterName)
            : base(parameterName, rsc.InvalidNumericalStringMessage, value)
        {
        }

        public InvalidNumericalStringException(Exception innerException, string value, string parameterName)
            : base(innerException, parameterName, rsc.InvalidNumericalStringMessage, value)
        {
        }
    }

    [Serializable]
    public class InvalidEnumElementStringException : InvalidParameterException
    {
        public InvalidEnumElementStringException(string value, string parameterName)
            : base(parameterName, rsc.EnumParameterImpossibleToSetStringValue, value)
        {
        }

        public InvalidEnumElementStringException(Exception innerException, string value, string parameterName)
            : base(innerException, parameterName, rsc.EnumParameterImpossibleToSetStringValue, value)
        {
        }
    }

    [Serializable]
    public class InvalidBooleanStringException : InvalidParameterException
    {
        public InvalidBooleanStringException(string value, string parameterName)
            : base(parameterName, rsc.BooleanColumnParameterInvalidString, value)
        {
        }

        public InvalidBooleanStringException(Exception innerException, string value, string parameterName)
            : base(innerException, parameterName, rsc.BooleanColumnParameterInvalidString, value)
        {
        }
    }

    /// <summary>
    /// Derives directly from DriversException, so it has no ParameterName. It uses the same message
    /// resource that the deserialization visitor uses for a missing parameter, formatted with the
    /// path.
    /// </summary>
    [Serializable]
    public class ElementNotFoundInSerializedXmlException : DriversException
    {
        public ElementNotFoundInSerializedXmlException(string path)
            : base(TranslatableStringsResources.String_ParameterNotFoundInXml, path)
        {
        }

        public ElementNotFoundInSerializedXmlException(Exception innerException, string path)
            : base(innerException, TranslatableStringsResources.String_ParameterNotFoundInXml, path)
        {
        }
    }
}
