using System;
using System.Windows.Forms;
using System.Drawing;

namespace Persistent.Drivers.TestableControls
{
    /// <summary>
    /// Testable button
    /// </summary>
    [ToolboxBitmap(typeof(Button))]
    public class TestableButton : Button
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TestableButton() : base()
        {
        }

        /// <summary>
        /// For Test: Simulate a click on the button
        /// </summary>
        /// <param name="button">button pressed</param>
        public void ForTestSimulateClick(MouseButtons button)
        {
            // Simulate mouse down
            this.OnMouseDown
            (
                new MouseEventArgs(button, 1, this.Width / 2, this.Height / 2, 0)
            );

            // Simulate clic
            this.OnClick(new EventArgs());

            // Simulate mouse click
            this.OnMouseClick
            (
                new MouseEventArgs(button, 1, this.Width / 2, this.Height / 2, 0)
            );

            // Simulate mouse up
            this.OnMouseUp
            (
                new MouseEventArgs(button, 1, this.Width / 2, this.Height / 2, 0)
            );
        }
    }
}
