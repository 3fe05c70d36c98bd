/*
 * Links an enum column's integer cells to the C# enum type T. The constructor makes an
 * EnumParameter<T> the column's settings parameter and selects the first value that Enum.GetValues
 * returns, so an enum type with no members throws. The typed accessors convert between T and
 * element indices through that parameter.
 */
using System;

namespace Persistent.Drivers.Parameters
{
    public class EnumColumnParameter<T> : EnumColumnParameter
        where T : struct, IConvertible, IComparable
    {
        public EnumColumnParameter(
                    string identifier,
                    string name,
                    Utilities.Units.Unit parameterUnit,
                    string[] elements
        ) 
            : base(
                    identifier,
                    name,
                    new EnumParameter<T>(identifier,
                            name,
                            parameterUnit,
                            elements,
                            (T)Enum.GetValues(typeof(T)).GetValue(0))
            )
        {}

        private EnumParameter<T> EnumSettingsParameter
        {
            get { return SettingsParameter as EnumParameter<T>; }
        }

        public T GetValueAsEnum(int index)
        {
            return EnumSettingsParameter.IndexToEnum(GetValue(index));
        }

        public void SetValueAsEnum(int index, T value)
        {
            // The enum value is converted to an index before SetValue runs, so typed writes get
            // the same index validation and change events as integer writes.
            SetValue(index, EnumSettingsParameter.EnumToIndex(value));
        }
    }
}
