namespace Persistent.Drivers.Utilities
{
    using System.Windows.Forms;

    /// <summary>
    /// Shows a message box, or answers in its place.
    /// </summary>
    public interface IMessageBoxServer
    {
        DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon);
    }
}
