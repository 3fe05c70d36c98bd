/*
 * One test puts each view control on a shown form and drives it both through its view interface
 * and through the WinForms control inside it. The check box and combo box report a change only
 * when it is made on the inner control, not when it is set through the interface; the label shows
 * its value with a unit; the group box's validity follows the views in its working area; the
 * status bar shows a message and toggles a progress bar; the table button view reports a simulated
 * click; and one icon resource is checked for size.
 */
namespace FusionGC.Tests.Framework
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Persistent.Drivers.TestableControls;
    using Persistent.Drivers.Views;
    using Xunit;

    public class ViewTests
    {
        /// <summary>
        /// Takes the first direct child of type T; First throws if there is none, which fails the
        /// test.
        /// </summary>
        private static T Inner<T>(Control control) where T : Control
        {
            return control.Controls.OfType<T>().First();
        }

        [Fact]
        public void EachControlTakesItsValueThroughItsInterfaceAndReportsOnlyUserChanges()
        {
            using (var form = new Form())
            {
                var checkBox = new CheckBoxView();
                var comboBox = new ComboBoxView();
                var label = new LabelView();
                var group = new ComponentStatusIconGroupBoxView();
                var statusBar = new StatusBarView();
                var buttons = new TableButtonView();
                form.Controls.AddRange(new Control[] { checkBox, comboBox, label, group, statusBar, buttons });
                // Showing the form matters: WinForms reports a control or tool strip item as not
                // visible while its parent form is hidden, so the progress bar checks below would
                // fail.
                form.Show();

                var reported = new List<object>();
                IBooleanView booleanView = checkBox;
                booleanView.ValueChanged += (s, e) => reported.Add(e.Value);
                // Setting the value through the interface adds nothing to reported, while
                // unchecking the inner box adds false.
                booleanView.Value = true;
                Inner<CheckBox>(checkBox).Checked = false;
                Assert.False(booleanView.Value);

                IEnumView enumView = comboBox;
                enumView.EnumValueChanged += (s, e) => reported.Add(e.Value);
                // Keys are the values and texts are what is shown; key 7 sits at index 1, so Value
                // = 7 selects index 1 without reporting, and choosing index 0 on the combo box
                // reports key 5, giving { false, 5 }.
                enumView.SetItems(new Dictionary<int, string> { { 5, "He" }, { 7, "N2" } });
                enumView.Value = 7;
                Assert.Equal(1, Inner<ComboBox>(comboBox).SelectedIndex);
                Inner<ComboBox>(comboBox).SelectedIndex = 0;
                Assert.Equal(5, enumView.Value);
                Assert.Equal(new object[] { false, 5 }, reported);

                ITextView textView = label;
                textView.SetUnit("V");
                textView.Value = "12";
                // The value and unit are joined with a space in the last Label child: "12" and "V"
                // give "12 V".
                Assert.Equal("12 V", label.Controls.OfType<Label>().Last().Text);

                // An error in a view of the working area makes the group invalid.
                IEnumView statusView = group;
                // Adding the label to the working area moves it out of the form, since a WinForms
                // control has only one parent.
                group.WorkingArea.Controls.Add(label);
                statusView.SetItems(new Dictionary<int, string> { { 0, "Offline" }, { 1, "Ready" } });
                statusView.Value = 1;
                Assert.Equal(1, statusView.Value);
                Assert.True(statusView.IsValid(out string message));
                // An error shown on the label, now inside the working area, turns the group's
                // IsValid from true to false.
                textView.DisplayError("Out of range");
                Assert.False(statusView.IsValid(out message));

                statusBar.WriteMessage(DriverMessageLevel.Error, "No answer");
                statusBar.EnableProgressBar();
                var strip = Inner<StatusStrip>(statusBar);
                // Item 0 of the strip holds the message text and item 1 is the progress bar that
                // Enable and DisableProgressBar show and hide.
                Assert.Equal("No answer", strip.Items[0].Text);
                Assert.True(strip.Items[1].Visible);
                statusBar.DisableProgressBar();
                Assert.False(strip.Items[1].Visible);

                ITableButtonView buttonView = buttons;
                int added = 0;
                buttonView.AddButtonClicked += (s, e) => added++;
                // The add button is enabled first; Find with true searches all nested children for
                // the control named "mAddButton", whose simulated left click must raise
                // AddButtonClicked once.
                buttonView.SetAddButtonState(true);
                ((TestableButton)buttons.Controls.Find("mAddButton", true)[0]).ForTestSimulateClick(MouseButtons.Left);
                Assert.Equal(1, added);

                Assert.Equal(new Size(24, 24), IconsResources.running_24.Size);
            }
        }
    }
}
