using System;
using System.Windows.Forms;

namespace Persistent.Drivers.TestableControls
{
    /// <summary>
    /// Testable toolbar button
    /// </summary>
    public class TestableToolStripButton : ToolStripButton
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TestableToolStripButton() : base()
        {
        }

        /// <summary>
        /// For Test: Simulate a click on the button
        /// </summary>
        public void ForTestSimulateClick()
        {
            // Simulate clic
            this.OnClick(new EventArgs());
        }
    }
}
