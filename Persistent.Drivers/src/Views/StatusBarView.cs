using System.Drawing;
using System.Windows.Forms;

namespace Persistent.Drivers.Views
{
    /// <summary>
    /// A status strip with a message and a marquee progress bar shown while the driver is busy.
    /// </summary>
    [ToolboxBitmap(typeof(StatusStrip))]
    public partial class StatusBarView : UserControl
    {
        public StatusBarView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces the message; an error is written in red.
        /// </summary>
        public void WriteMessage(DriverMessageLevel level, string message)
        {
            mMessageLabel.ForeColor = (level == DriverMessageLevel.Error) ? Color.Red : SystemColors.ControlText;
            mMessageLabel.Text = message;
        }

        public void EnableProgressBar()
        {
            mProgressBar.Visible = true;
        }

        public void DisableProgressBar()
        {
            mProgressBar.Visible = false;
        }
    }
}
