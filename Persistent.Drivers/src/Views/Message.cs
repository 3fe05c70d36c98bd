using System.Globalization;
using Persistent.Drivers.Presenters;
using Persistent.Drivers.Utilities.Units;

namespace Persistent.Drivers.Views
{
    /// <summary>
    /// Contains the utilities used by various methods to create message strings.
    /// </summary>
    public static class Message
    {
        #region Methods
        #region With unit
        /// <summary>
        /// Builds the bounds description string for a numerical value.
        /// </summary>
        /// <param name="parameterDescription">The parameter's description.</param>
        /// <param name="min">The minimum value of the parameter.</param>
        /// <param name="max">The maximum value of the parameter.</param>
        /// <param name="unit">The unit of the parameter's value.</param>
        /// <returns>
        /// The bounds description.
        /// </returns>
        public static string NumericalBoundsDescription(string parameterDescription, string min, string max, Unit unit)
        {
            // The result is the description, then a new line, then the localized bounds text. The
            // template receives min as {0}, the unit text as {1} and max as {2}.
            return parameterDescription + System.Environment.NewLine + string.Format(CultureInfo.CurrentCulture,
                TranslatableStrings.String_NumericalBoundsDescription, min, Tools.UnitToString(unit), max);
        }
        #endregion

        #region Without unit
        /// <summary>
        /// Builds the bounds description string for a numerical value.
        /// </summary>
        /// <param name="parameterDescription">The parameter's description.</param>
        /// <param name="min">The minimum value of the parameter.</param>
        /// <param name="max">The maximum value of the parameter.</param>
        /// <returns>
        /// The bounds description.
        /// </returns>
        public static string NumericalBoundsDescriptionWithoutUnit(string parameterDescription, string min, string max)
        {
            // Same layout without a unit. The template receives min as {0} and max as {1}.
            return parameterDescription + System.Environment.NewLine + string.Format(CultureInfo.CurrentCulture,
                TranslatableStrings.String_NumericalBoundsDescriptionWithoutUnit, min, max);
        }
        #endregion
        #endregion
    }
}
