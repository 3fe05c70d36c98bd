/*
 * Returns OK at once without showing anything, whatever text, buttons or icon are passed.
 */
namespace Persistent.Drivers.Utilities
{
    using System.Windows.Forms;

    public class MessageBoxServerFake : IMessageBoxServer
    {
        public DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {          
            return DialogResult.OK;
        }
    }
}
