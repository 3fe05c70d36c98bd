using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using Persistent.Drivers.Utilities;
using Persistent.Drivers.Views;


namespace Persistent.Drivers.Views
{
    /// <summary>
    /// Contains utilities methods for all dialogs
    /// </summary>
    public static class Helpers
    {
        /// <summary>
        /// Finds the invalid parameters.
        /// </summary>
        /// <param name="invalidParameters">The invalid parameters.</param>
        /// <param name="control">The control.</param>
        /// <param name="checkOnlyVisibleItem">if set to <c>true</c> [check only visible item].</param>
        public static void FindInvalidParameters(IList<string> invalidParameters, Control control, bool checkOnlyVisibleItem)
        {
            // Walks the whole control tree depth first; any IView is checked but its children are
            // not searched.
            foreach (Control subControl in control.Controls)
            {
                // A hidden container skips its whole subtree when only visible items are checked.
                if (subControl.Visible || !checkOnlyVisibleItem)
                {
                    var view = subControl as IView;
                    if (view != null)
                    {
                        if (!view.IsValid(out string message))
                        {
                            // Each entry uses the display name and error message; a null message
                            // formats as empty.
                            invalidParameters.Add(string.Format(CultureInfo.CurrentCulture, TranslatableStringsResources.ParameterNotValid, view.DisplayName, message));
                        }
                    }
                    else
                    {
                        FindInvalidParameters(invalidParameters, subControl, checkOnlyVisibleItem);
                    }
                }
            }
        }

        /// <summary>
        /// Formats the invalid parameters to text.
        /// </summary>
        /// <param name="invalidParameters">The invalid parameters.</param>
        /// <returns></returns>
        public static string FormatInvalidParametersToText(IList<string> invalidParameters)
        {
            // Each entry is indented four spaces and ends with a newline, including the last one.
            var strBuilder = string.Empty;
            foreach (string invalidStr in invalidParameters)
            {
                strBuilder += "    " + invalidStr + Environment.NewLine;
            }

            return strBuilder;
        }

        /// <summary>
        /// Determines whether the specified control is valid.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="title">The title.</param>
        /// <param name="checkOnlyVisibleItem">if set to <c>true</c> [check only visible item].</param>
        /// <returns>
        /// <c>true</c> if the specified control is valid; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsValid(Control control, string title, bool checkOnlyVisibleItem)
        {
            var invalidParams = new List<string>();

            // Find and add view in error
            FindInvalidParameters(invalidParams, control, checkOnlyVisibleItem);

            // Formatting message and setting titled
            if (invalidParams.Count == 1)
            {
                MessageBoxServer.MainServer.Show(control, TranslatableStringsResources.TheFollowingParameterIsInvalid + Environment.NewLine + FormatInvalidParametersToText(invalidParams),
                                                  title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (invalidParams.Count > 1)
            {
                MessageBoxServer.MainServer.Show(control, TranslatableStringsResources.TheFollowingParametersAreInvalid + Environment.NewLine + FormatInvalidParametersToText(invalidParams),
                                                  title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return invalidParams.Count == 0;
        }
    }
}
