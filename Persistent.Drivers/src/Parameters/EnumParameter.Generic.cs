using System;
using System.Globalization;
using System.Linq;

using Persistent.Drivers.Utilities.Units;
using Persistent.Drivers.Parameters.Exceptions;

namespace Persistent.Drivers.Parameters
{
  /// <summary>
  /// The EnumParameter class is a EnumParameter that is tied to a specific enum.
  /// The implicit conversion between the EnumParameter's index and the enum values are hidden inside.
  /// Example : EnumParameter<MotherboardTypeEnum> manufacturerParameter.
  /// </summary>
  /// <typeparam name="T"> Enum the EnumParameter will be based on. </typeparam>
  public class EnumParameter<T> : EnumParameter
    where T : struct, IConvertible, IComparable
  {
    #region Attributes: Members

    /// <summary>
    /// Enum members in declaration-value order as returned by Enum.GetValues; position i here is
    /// the enum for parameter index i.
    /// </summary>
    private Array mEnumValues;

    #endregion

    #region Constructors

    /// <summary>
    /// The class constructor.
    /// </summary>
    /// <param name="identifier"> The EnumParameter's Identifier.</param>
    /// <param name="name"> The EnumParameter's name.</param>
    /// <param name="parameterUnit"> The EnumParameter's unit of measurement.</param>
    /// <param name="elements"> An array of string for all different element name in the enum. </param>
    /// <param name="selected"> Value of the elements currently selected in a system enum. </param>
    public EnumParameter(string identifier, string name, Unit parameterUnit, string[] elements, T selected)
      : base(identifier, name, parameterUnit, elements, 0)
    {
      // The base is built with selected index 0 before this array exists, so the real selection is
      // applied only after it is filled.
      this.mEnumValues = Enum.GetValues(typeof(T));

      // Goes through the Value setter, so the base sees an ordinary index change.
      this.ValueAsEnum = selected;
    }

    #endregion

    #region Properties: Public Get/Set

    /// <summary>
    /// Sets or Returns the selected Enum on this EnumParameter.
    /// </summary>
    public T ValueAsEnum
    {
      get
      {
        return this.IndexToEnum(this.Value);
      }

      set
      {
        this.Value = this.EnumToIndex(value);
      }
    }

    #endregion

    #region Public Functions

    /// <summary>
    /// Method that converts a corresponding Enum value to it's index in the EnumParameter's array.
    /// </summary>
    /// <param name="enumValue"> Enum value to convert into index. </param>
    /// <returns> Index of the enum value given in the EnumParameter's array. </returns>
    public int EnumToIndex(T enumValue)
    {
      // The position of the value in the enum array is used as the index, so this matches
      // IndexToEnum whatever numeric values the enum members have.
      return Array.IndexOf(this.mEnumValues, enumValue);
    }

    /// <summary>
    /// Method that converts a particular index in the EnumParameter's array to it's corresponding Enum value.
    /// </summary>
    /// <param name="index"> Index of the enum member's value to convert from in the EnumParameter's array. </param>
    /// <returns> Enum corresponding to the index. </returns>
    public T IndexToEnum(int index)
    {
      // IsIndexValid checks against the base element list, not against the enum array, so the two
      // must have the same length.
      if (this.IsIndexValid(index))
        return (T)this.mEnumValues.GetValue(index);

      // An index outside the element list throws instead of returning a default enum value.
      throw new EnumIndexOutOfBoundsException(index, this.Count(), this.Name);
    }

    #endregion
  }
}
