/*
 * Shows the help topic with a given string id for a Windows Forms control.
 */
using System.Windows.Forms;

namespace Nortadex.Drivers.FusionGC.Utilities
{
    public interface IHelpLauncher
    {
        void ShowHelp(System.Windows.Forms.Control parent, string topicId);
    }
}
