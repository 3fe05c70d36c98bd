/*
 * Shows Windows Forms message boxes through a swappable singleton. MainServer starts as a real
 * instance and can be replaced through its setter, and Reset puts a fresh real instance back.
 */
namespace Persistent.Drivers.Utilities
{
    using System.Windows.Forms;
    using System.Globalization;

    public class MessageBoxServer : IMessageBoxServer
    {
        #region Singleton
        private static IMessageBoxServer mMainServer = new MessageBoxServer();

        public static IMessageBoxServer MainServer
        {
            get
            {
                return mMainServer;
            }

            set
            {
                mMainServer = value;
            }
        }

        static public void Reset()
        {
            mMainServer = new MessageBoxServer();
        }
        #endregion

        #region Interface IMessageBoxServer
        /// <summary>
        /// A control owner decides by its own RightToLeft, where only Yes counts and Inherit counts
        /// as no. Any other owner, or null, falls back to the current UI culture.
        /// </summary>
        private static bool IsRightToLeft(IWin32Window owner)
        {
            System.Windows.Forms.Control ctrl = owner as System.Windows.Forms.Control;
            if (ctrl != null)
            {
                return ctrl.RightToLeft == RightToLeft.Yes;
            }
            return CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft;
        }

        public DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            MessageBoxOptions options = 0;
            if (IsRightToLeft(owner))
            {
                options = MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading;
            }

            // Right-to-left gets right-aligned RTL reading text, and the first button is always
            // the default.
            return MessageBox.Show(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1, options);
        }
        #endregion
    }
}
