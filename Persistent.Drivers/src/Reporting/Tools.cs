/*
 * Measures text in display columns for the text report's padding, centering and underlines:
 * characters in a few fixed code point ranges count as two columns, all others as one.
 */
namespace Persistent.Drivers.Reporting
{
    /// <summary>
    /// Tools for Printer
    /// </summary>
    public static class Tools
    {
        /// <summary>
        /// Calculate the width of the text
        /// </summary>
        /// <param name="text">The text to calculate.</param>
        /// <returns>The width of the text.</returns>
        public static int CalculateWidth(string text)
        {
            int width = 0;
            // Null or empty text measures zero. Example: two ASCII letters followed by one
            // character from a listed range give 1 + 1 + 2 = 4.
            if (string.IsNullOrEmpty(text))
            {
                return 0;
            }
            // Iterates UTF-16 chars, so each half of a surrogate pair is measured on its own.
            foreach (var c in text)
            {
                if (DoubleSizeCharactere(c))
                {
                    width += 2;
                }
                else
                {
                    width++;
                }
            }
            return width;
        }

        private static bool DoubleSizeCharactere(char c)
        {
            return isBetween(c, 0x1100, 0x115F) ||
                    isBetween(c, 0x2F00, 0x33FF) ||
                    isBetween(c, 0x4E00, 0x9FC3) ||
                    isBetween(c, 0xA000, 0xA466) ||
                    isBetween(c, 0xF900, 0xFAD9);


        }

        /// <summary>
        /// Both bounds are inclusive.
        /// </summary>
        private static bool isBetween(char c, int min, int max)
        {
            return c >= min && c <= max;
        }
    }
}
