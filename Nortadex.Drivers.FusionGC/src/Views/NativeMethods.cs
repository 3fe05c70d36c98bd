/*
 * Imports the user32 GetWindowLong and SetWindowLong calls with uint indices. These let a window's
 * extended style be read and rewritten.
 */
using System.Runtime.InteropServices;

namespace Nortadex.Drivers.FusionGC.Views
{
    static class NativeMethods
    {
        // constants
        public const uint GWL_EXSTYLE = unchecked((uint)-20);
        /// <summary>
        /// A single bit within the extended style word selected by GWL_EXSTYLE.
        /// </summary>
        public const uint WS_EX_CONTROLPARENT = 0x10000;

        // get windows style
        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        public static extern uint GetWindowLong(System.IntPtr hWnd, uint nIndex);

        // set windows style
        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        public static extern uint SetWindowLong(System.IntPtr hWnd, uint nIndex, uint nValue);
    }
}
