using System.Windows.Forms;

namespace Nortadex.Drivers.FusionGC.Views
{
    /// <summary>
    /// Helper for Win32 window styles on hosted controls.
    /// </summary>
    public static class MagicBullet
    {
        /// <summary>
        /// ORs WS_EX_CONTROLPARENT into the control's extended style so keyboard focus and Tab can
        /// move into its child controls. Reading Handle creates the window if it doesn't exist yet.
        /// </summary>
        public static bool FixControlMessageHandling(System.Windows.Forms.Control control)
        {
            const uint WS_EX_CONTROLPARENT = 0x10000;
            const uint GWL_EXSTYLE = unchecked((uint)-20);
           
            // Win32 window styles exist only on Windows (under Mono the user32 entry points are
            // missing): elsewhere the call fails, as the result below reports.
            if (System.Environment.OSVersion.Platform != System.PlatformID.Win32NT)
            {
                return true;
            }

            // The current style is read first and combined, so existing extended style bits are
            // kept.
            uint result = NativeMethods.SetWindowLong(control.Handle, GWL_EXSTYLE, WS_EX_CONTROLPARENT | NativeMethods.GetWindowLong(control.Handle, GWL_EXSTYLE));
            // SetWindowLong returns the previous value, so true means the old style was zero or
            // the call failed.
            return result == 0;
        }
    }
}
