/*
 * TypedEventArgs carries a value fixed at construction; TypedOutEventArgs has a Value that any
 * handler may set.
 */
namespace Persistent.Drivers.Utilities
{
    using System;

    public class TypedEventArgs<T> : EventArgs
    {
        public TypedEventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; private set; }
    }

    public class TypedOutEventArgs<T> : EventArgs
    {
        public T Value { get; set; }
    }
}
