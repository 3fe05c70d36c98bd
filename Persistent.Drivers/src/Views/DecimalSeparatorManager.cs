/*
 * Makes the numeric keypad's decimal key type the current culture's decimal separator in a text
 * box. KeyDown remembers that the keypad decimal key was pressed while replacement is switched on.
 * ReplaceDecimalSeparatorIfNeeded then replaces the character just typed with the culture's
 * separator, so it must run after that character is in the text, with the caret right after it.
 */
using System.Globalization;
using System.Windows.Forms;

namespace Persistent.Drivers.Views
{
    public class DecimalSeparatorManager
    {
        private TextBox mTextBox;

        private bool mDecimalSeparatorReplacement;
        private bool mReplaceNextDecimalSeparator;

        public DecimalSeparatorManager(TextBox textBox)
        {
            mTextBox = textBox;

            mTextBox.KeyDown += new KeyEventHandler(mTextBox_KeyDown);
            mTextBox.Disposed += new System.EventHandler(this.mTextBox_Disposed);
        }

        /// <summary>
        /// Unhooks both handlers when the text box is disposed.
        /// </summary>
        private void mTextBox_Disposed(object sender, System.EventArgs e)
        {
            mTextBox.KeyDown -= new KeyEventHandler(mTextBox_KeyDown);
            mTextBox.Disposed -= new System.EventHandler(this.mTextBox_Disposed);
        }

        internal void mTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Cleared on every key press, so only the key pressed just before the replacement call
            // counts.
            mReplaceNextDecimalSeparator = false;

            if (e.KeyCode == Keys.Decimal)
            {
                if (mDecimalSeparatorReplacement == true)
                {
                    mReplaceNextDecimalSeparator = true;
                }
            }
        }

        public void SetNumericalPadDecimalSeparatorReplacement(bool enabled)
        {
            mDecimalSeparatorReplacement = enabled;
        }

        public void ReplaceDecimalSeparatorIfNeeded()
        {
            if (mReplaceNextDecimalSeparator == true)
            {
                // The typed character sits just left of the caret; for example, under a comma
                // culture, text "12." with the caret at 3 becomes "12," with the caret still at 3.
                int caretPosition = mTextBox.SelectionStart - 1;
                string newText = mTextBox.Text;
                newText = newText.Remove(caretPosition, 1);
                newText = newText.Insert(caretPosition, CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                mTextBox.Text = newText;
                mTextBox.SelectionStart = caretPosition + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.Length;
                mReplaceNextDecimalSeparator = false;
            }
        }
    }
}
