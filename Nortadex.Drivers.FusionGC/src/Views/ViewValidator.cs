/*
 * Gathers invalid-parameter messages from a control through Helpers.FindInvalidParameters and
 * joins them into one text block, returning false whenever any message was found.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Persistent.Drivers.Views;

namespace Nortadex.Drivers.FusionGC.Views
{
    /// <summary>
    /// ViewValidator.
    /// </summary>
    public static class ViewValidator
    {
        /// <summary>
        /// Determines whether all controls in the control are valid.
        /// </summary>
        public static bool IsValid(System.Windows.Forms.Control control, string zoneName, out string errors)
        {
            List<string> errorList = new List<string>();
            // Set before the search so callers get an empty string, not null, when everything is
            // valid.
            errors = string.Empty;
            Helpers.FindInvalidParameters(errorList, control, false);

            if (errorList.Count > 0)
            {
                for (int i = 0; i < errorList.Count; i++)
                {
                    // Only the first message goes out bare; later ones are indented and prefixed
                    // with the zone name, e.g. zone "A" with ["x","y"] gives "x" newline "    A:
                    // y" newline.
                    if (i > 0)
                    {
                        errors +=
                            string.Format(
                                CultureInfo.CurrentCulture,
                                "    {0}: {1}{2}",
                                zoneName,
                                errorList[i],
                                Environment.NewLine);
                    }
                    else
                    {
                        errors += string.Format(
                            CultureInfo.CurrentCulture,
                            "{0}{1}", errorList[i],
                            Environment.NewLine);
                    }
                }

                return false;
            }

            // Reached only when no message was collected.
            return true;

        }
    }
}
