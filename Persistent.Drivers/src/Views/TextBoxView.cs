using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


namespace Persistent.Drivers.Views
{
    [ToolboxBitmap(typeof(TextBox))]
    public partial class TextBoxView : UserControl, ITextView
    {
        #region Private fields

        /// <summary>
        /// Non-null means the control is in error; cleared by any edit or Value assignment.
        /// </summary>
        private string mErrorMessage;
        private string mDescription;
        /// <summary>
        /// Raw value without unit; the unit is only appended to the displayed text.
        /// </summary>
        private string mValue;
        private string mUnit;
        /// <summary>
        /// True only if the designer left MinimumSize.Width at 0; then the minimum width follows
        /// the value control.
        /// </summary>
        private bool mUpdateMinimumSizeEnabled;
        private DecimalSeparatorManager mDecimalSeparatorManager;

        /// <summary>
        /// Read Only state flag.
        /// true: Read only. The value control is a label.
        /// false: Editable. The value control is a text box.
        /// </summary>
        private bool mReadOnly;

        private Control mValueControl;

        #endregion Private fields

        #region Accessors used by tests
        /// <summary>
        /// For test get tool tip.component
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// - Accessor function is used in order to check UI
        /// </remarks>
        internal ToolTip ForTestGetToolTip()
        {
            return mToolTip;
        }

        /// <summary>
        /// For test get label.
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// - Accessor function is used in order to check UI
        /// </remarks>
        internal Label ForTestGetLabel()
        {
            return mLabel;
        }

        /// <summary>
        /// For test get value panel.
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// - Accessor function is used in order to check UI
        /// </remarks>
        internal Panel ForTestGetValuePanel()
        {
            return mValuePanel;
        }

        /// <summary>
        /// For test get value control.
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// - Accessor function is used in order to check UI
        /// - May be a Label or TextBox type depending on ReadOnly state
        /// </remarks>
        internal Control ForTestGetValueControl()
        {
            return mValueControl;
        }
        /// <summary>
        /// For test simulate key down.
        /// </summary>
        /// <param name="key">The key.</param>
        internal void ForTestSimulateKeyDown(Keys key)
        {
            // Only reached in editable mode; in read-only mode the keys are ignored.
            if (mValueControl is TextBox)
            {
                mTextBox_KeyDown(this, new KeyEventArgs(key));
                mDecimalSeparatorManager.mTextBox_KeyDown((TextBox)mValueControl, new KeyEventArgs(key));
            }
        }
        #endregion

        #region Controls and events management

        /// <summary>
        /// Creates the text box if needed.
        /// </summary>
        private void CreateTextBox()
        {
            // Rebuilding the control loses its text, so the value is saved and written back after
            // the swap.
            string oldValue = "";

            if (mValueControl != null)
            {
                // ValueControl is already a TextBox, no more job to do
                if (mValueControl is TextBox)
                    return;

                // backup Value
                oldValue = Value;

                mValuePanel.Controls.Remove(mValueControl);
                mValueControl.Dispose();
            }

            mValueControl = new TextBox();
            mValueControl.BackColor = SystemColors.Window;
            mValueControl.Dock = DockStyle.Fill;
            mValueControl.Size = new Size(mValuePanel.Width, mValuePanel.Height);
            mValueControl.Name = "mTextBox";
            ((TextBox)mValueControl).AutoSize = true;

            mValueControl.TextChanged += mTextBox_TextChanged;
            mValueControl.KeyDown += mTextBox_KeyDown;
            mValueControl.Leave += mTextBox_Leave;
            mValueControl.Resize += mValueControl_Resize;
            mValueControl.Enter += mTextBox_Enter;

            mValuePanel.Controls.Add(mValueControl);

            // A new manager is bound to each new text box; a stale one would keep editing the
            // disposed control.
            mDecimalSeparatorManager = new DecimalSeparatorManager((TextBox)mValueControl);

            UpdateMinimumSize();

            // restore Value
            Value = oldValue;

            UpdateToolTip(false);
        }

        /// <summary>
        /// Creates the value control if needed.
        /// </summary>
        private void CreateValueLabel()
        {
            // Mirrors CreateTextBox: save the value, replace the control, write the value back.
            string oldValue = "";

            if (mValueControl != null)
            {
                // ValueControl is already a Label, no more job to do
                if (mValueControl is Label)
                    return;

                // backup Value
                oldValue = Value;

                mValuePanel.Controls.Remove(mValueControl);
                mValueControl.Dispose();
            }

            mValueControl = new Label();
            mValueControl.Dock = DockStyle.Right;
            mValueControl.Name = "mValueLabel";

            ((Label)mValueControl).TextAlign = ContentAlignment.MiddleRight;
            mValueControl.Padding = new Padding(0, 3, 0, 0);
            ((Label)mValueControl).AutoSize = true;

            mValueControl.Resize += mValueControl_Resize;

            mValuePanel.Controls.Add(mValueControl);

            UpdateMinimumSize();

            // restore Value
            Value = oldValue;

            UpdateToolTip(false);
        }

        /// <summary>
        /// Creates the value control.
        /// </summary>
        /// <param name="value">if set to <c>true</c> [value].</param>
        private void CreateValueControl(bool value)
        {
            if (value)
            {
                CreateValueLabel();
            }
            else
            {
                CreateTextBox();
            }
        }

        /// <summary>
        /// Updates the tool tip.
        /// </summary>
        /// <param name="showImmediately">if set to <c>true</c> [show immediately].</param>
        private void UpdateToolTip(bool showImmediately)
        {
            // A new ToolTip is built on each change so the error icon and title from an earlier
            // error do not carry over.
            mToolTip.Dispose();
            // Owned by components, so it is disposed with the control.
            mToolTip = new ToolTip(components);
            mToolTip.InitialDelay = 2000;

            if (!string.IsNullOrEmpty(mErrorMessage))
            {
                // error: error icon and error message as title
                mToolTip.ToolTipIcon = ToolTipIcon.Error;
                mToolTip.ToolTipTitle = mErrorMessage;
            }

            string text = "";
            if (!string.IsNullOrEmpty(mDescription))
                text += mDescription;
            else if (!string.IsNullOrEmpty(mErrorMessage))
                text = mErrorMessage;

            // Set on all three parts so hovering anywhere on the row shows the same text.
            mToolTip.SetToolTip(mLabel, text);
            mToolTip.SetToolTip(mValuePanel, text);
            mToolTip.SetToolTip(mValueControl, text);

            // Shown just below the control, at its full height, for 2000 ms.
            if (showImmediately)
                mToolTip.Show(text, this, mValueControl.Location.X, Height, 2000);
        }

        /// <summary>
        /// Resets the error.
        /// </summary>
        private void ResetError()
        {
            // IsValid tests the tooltip icon, so the tooltip must be rebuilt for the error state
            // to clear.
            mErrorMessage = null;

            if (ReadOnlyState)
                mValueControl.BackColor = mLabel.BackColor;
            else
                mValueControl.BackColor = SystemColors.Window;

            UpdateToolTip(false);
        }

        /// <summary>
        /// Handles the Enter event of the mTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void mTextBox_Enter(object sender, EventArgs e)
        {
            // display value without unit
            UpdateText(false);
        }

        /// <summary>
        /// Handles the MouseDown event of the TextBoxView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void TextBoxView_MouseDown(object sender, MouseEventArgs e)
        {
            // display value without unit
            UpdateText(false);
        }

        /// <summary>
        /// Handles the Leave event of the mTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void mTextBox_Leave(object sender, EventArgs e)
        {
            // ValueChanged event to signal the validation to value
            ValidateValue(mValueControl.Text);

            // display value with unit
            UpdateText(true);
        }

        /// <summary>
        /// Handles the KeyDown event of the mTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void mTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Return validates without leaving the box; Escape asks the owner to put back the
            // stored value through Restore.
            switch (e.KeyCode)
            {
                case Keys.Return:
                    // ValueChanged event to signal the validation to value
                    ValidateValue(mValueControl.Text);
                    break;
                case Keys.Escape:
                    RestoreValue();
                    break;
            }
        }

        /// <summary>
        /// Handles the TextChanged event of the mTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void mTextBox_TextChanged(object sender, EventArgs e)
        {
            // prevent infinite loop of TextChanged event
            mValueControl.TextChanged -= mTextBox_TextChanged;

            try
            {
                // Any typing clears the error, even before the new value is validated.
                ResetError();

                mDecimalSeparatorManager.ReplaceDecimalSeparatorIfNeeded();

                mValue = mValueControl.Text;
            }
            finally
            {
                // restore TextChanged event
                mValueControl.TextChanged += mTextBox_TextChanged;
            }
        }

        /// <summary>
        /// Restores the value.
        /// </summary>
        private void RestoreValue()
        {
            if (Restore != null)
            {
                Restore(this, new EventArgs());
            }
        }

        /// <summary>
        /// Validates the value.
        /// </summary>
        /// <param name="value">The value.</param>
        private void ValidateValue(string value)
        {
            if (ValueChanged != null)
            {
                ValueChanged(this, new TextValueChangedEventArgs(value));
            }
        }

        /// <summary>
        /// Updates the size of the minimum.
        /// </summary>
        private void UpdateMinimumSize()
        {
            // Width plus a 10 pixel margin; for example, a 60 wide value control gives a minimum
            // width of 70. The minimum height is kept.
            if (mUpdateMinimumSizeEnabled)
            {
                Size newSize = new Size(mValueControl.Width + 10, MinimumSize.Height);
                MinimumSize = newSize;
            }
        }

        /// <summary>
        /// Handles the Resize event of the mValueControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void mValueControl_Resize(object sender, EventArgs e)
        {
            UpdateMinimumSize();
        }

        /// <summary>
        /// Handles the Resize event of the mValuePanel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void mValuePanel_Resize(object sender, EventArgs e)
        {
            UpdateMinimumSize();
        }

        #endregion

        #region Local methods

        /// <summary>
        /// Updates the text.
        /// </summary>
        /// <param name="DisplayUnit">if set to <c>true</c> [display unit].</param>
        private void UpdateText(bool DisplayUnit)
        {
            // prevent infinite loop of TextChanged event
            mValueControl.TextChanged -= mTextBox_TextChanged;

            try
            {
                string txt = mValue;

                // For example, value "12.5" with unit "mm" shows "12.5 mm" when not focused, and
                // "12.5" while editing.
                if (DisplayUnit && (!string.IsNullOrEmpty(mUnit)))
                    txt = txt + " " + mUnit;

                mValueControl.Text = txt;

                // move cursor to start position
                if (!ReadOnlyState) // if it's a TextBox
                {
                    ((TextBox)mValueControl).SelectionStart = 0;
                }
            }
            finally
            {
                // restore TextChanged event
                mValueControl.TextChanged += mTextBox_TextChanged;
            }
        }

        #endregion

        #region Public

        public TextBoxView()
        {
            InitializeComponent();

            // The designer only creates components when it holds components, so it is created here
            // for the tooltip to have an owner.
            if (components == null)
            {
                components = new System.ComponentModel.Container();
            }

            // see tool tip what this means
            mToolTip = new ToolTip(components);
            mToolTip.InitialDelay = 2000;

            // default mode is editable
            if (ReadOnlyState)
                CreateValueLabel();
            else
                CreateTextBox();

            // Checked after the value control exists, so UpdateMinimumSize has a control to
            // measure.
            mUpdateMinimumSizeEnabled = MinimumSize.Width == 0;
            UpdateMinimumSize();
        }

        /// <summary>
        /// Gets or sets the width of the value.
        /// </summary>
        /// <value>The width of the value.</value>
        public int ValuePanelWidth
        {
            get
            {
                return mValuePanel.Width;
            }
            set
            {
                // Moving the panel can resize the auto-sized control, so the width is put back
                // before the label width is computed.
                int saveWidth = Width;
                mValuePanel.Width = value;
                mValuePanel.Left = Width - value;
                // restore width if it was changed
                Width = saveWidth;
                // for left align
                mLabel.Width = mValuePanel.Left - 1;
            }
        }

        /// <summary>
        /// For test simulate enter text.
        /// </summary>
        /// <param name="text">The text.</param>
        public void ForTestSimulateEnterText(string text)
        {
            EnterText(text, true);
        }

        /// <summary>
        /// For test simulate entering text.
        /// </summary>
        /// <param name="text">The text.</param>
        public void ForTestSimulateEnteringText(string text)
        {
            EnterText(text, false);
        }

        /// <summary>
        /// Enters the text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="leaveControl">if set to <c>true</c> [leave control].</param>
        private void EnterText(string text, bool leaveControl)
        {
            // A test helper: setting Text runs TextChanged, then either the leave path validates
            // or the enter path shows the raw value.
            if (mValueControl is TextBox)
            {
                mValueControl.Text = text;
                if (leaveControl)
                {
                    mTextBox_Leave(mValueControl, new EventArgs());
                }
                else
                {
                    mTextBox_Enter(mValueControl, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.SizeChanged" /> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // The panel stays right aligned, so the label absorbs any change in width.
            mValuePanel.Left = Width - mValuePanel.Width;

            // for left align
            mLabel.Width = mValuePanel.Left - 1;
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public string Value
        {
            get { return mValue; }
            set
            {
                // Setting a value always clears a shown error.
                ResetError();

                mValue = value;

                // The unit is only shown while the value control does not have focus.
                UpdateText(!mValueControl.Focused);
            }
        }

        /// <summary>
        /// Sets the unit.
        /// </summary>
        /// <param name="unit">The unit.</param>
        public void SetUnit(string unit)
        {
            mUnit = unit;

            UpdateText(!mValueControl.Focused);
        }

        /// <summary>
        /// Sets the numerical pad decimal separator replacement.
        /// </summary>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        public void SetNumericalPadDecimalSeparatorReplacement(bool enabled)
        {
            mDecimalSeparatorManager.SetNumericalPadDecimalSeparatorReplacement(enabled);
        }

        /// <summary>
        /// Displays the error.
        /// </summary>
        /// <param name="text">The text.</param>
        public void DisplayError(string text)
        {
            // The yellow background stays until the next edit or value assignment clears it.
            mErrorMessage = text;

            // overwrite value display to differentiate from tool tip text
            mValueControl.BackColor = Color.Yellow;

            // We cannot use a container UI event here (which contains tooltip event) because it is done just after TreeNodeView event
            // that can reset tooltip visibility to false after testable mouse enter and mouse move events.
            UpdateToolTip(true); // To display immediately
        }

        /// <summary>
        /// Forces the validation of the current value.
        /// </summary>
        /// <remarks>
        /// - Raises the ValueChanged event with the current value.
        /// </remarks>
        public void ForceValidation()
        {
            // Validates mValue, the stored raw value without the unit, not the displayed text.
            ValidateValue(mValue);
        }

        /// <summary>
        /// Sets the color of the text inside the value control.
        /// </summary>
        /// <param name="color">The color of the text.</param>
        public void SetTextColor(Color color)
        {
            mValuePanel.ForeColor = color;
        }

        /// <summary>
        /// Occurs when [value changed].
        /// </summary>
        public event EventHandler<TextValueChangedEventArgs> ValueChanged;

        /// <summary>
        /// Occurs when [restore].
        /// </summary>
        public event EventHandler Restore;

        /// <summary>
        /// Test if control is valid, i.e. there is no error.
        /// </summary>
        /// <param name="message">Error message if not valid, empty string else.</param>
        /// <returns>True if control is valid, False otherwise.</returns>
        public bool IsValid(out string message)
        {
            // Validity comes from the tooltip icon, which is set only when a non-empty error
            // message was given.
            message = mErrorMessage;
            return (mToolTip.ToolTipIcon == ToolTipIcon.None);
        }

        /// <summary>
        /// Gets or sets a value indicating whether Control is in Read Only mode.
        /// </summary>
        /// <value><c>true</c> if read only; otherwise, <c>false</c>.</value>
        /// <remarks>
        /// Read only state is used to draw its value control:
        /// true: Read only. The value control is a label.
        /// false: Editable. The value control is a text box.
        /// </remarks>
        public bool ReadOnlyState
        {
            get
            {
                return mReadOnly;
            }
            set
            {
                // The flag is stored before the swap, because ResetError and UpdateText inside the
                // swap read ReadOnlyState.
                mReadOnly = value;
                CreateValueControl(value);
            }
        }

        /// <summary>
        /// Sets the description.
        /// </summary>
        /// <param name="description">The description.</param>
        public void SetDescription(string description)
        {
            mDescription = description;
            UpdateToolTip(false);
        }

        /// <summary>
        /// Sets the state.
        /// </summary>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        public void SetEnabled(bool enabled)
        {
            Enabled = enabled;
        }

        /// <summary>
        /// Name of the label left
        /// </summary>
        /// <value>The display name.</value>
        public string DisplayName
        {
            get
            {
                return mLabel.Text;
            }
            set
            {
                mLabel.Text = value;
            }
        }

        /// <summary>
        /// Sets the visibility.
        /// </summary>
        /// <param name="visibility">if set to <c>true</c> [visibility].</param>
        public void SetVisibility(bool visibility)
        {
            Visible = visibility;
        }

        #endregion Public
    }
}
