namespace Persistent.Drivers.Views
{
    partial class ComboBoxView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mLabel = new System.Windows.Forms.Label();
            this.mComboBox = new System.Windows.Forms.ComboBox();
            this.mToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // mLabel
            // 
            this.mLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mLabel.Location = new System.Drawing.Point(0, 0);
            this.mLabel.Margin = new System.Windows.Forms.Padding(0);
            this.mLabel.Name = "mLabel";
            this.mLabel.Size = new System.Drawing.Size(106, 23);
            this.mLabel.TabIndex = 1;
            this.mLabel.Text = "mLabel";
            this.mLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mComboBox
            // 
            this.mComboBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.mComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mComboBox.Location = new System.Drawing.Point(106, 0);
            this.mComboBox.Margin = new System.Windows.Forms.Padding(0);
            this.mComboBox.Name = "mComboBox";
            this.mComboBox.Size = new System.Drawing.Size(121, 21);
            this.mComboBox.TabIndex = 0;
            this.mComboBox.SelectedIndexChanged += new System.EventHandler(this.mComboBox_SelectedIndexChanged);
            // 
            // mToolTip
            // 
            this.mToolTip.InitialDelay = 2000;
            // 
            // ComboBoxView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mLabel);
            this.Controls.Add(this.mComboBox);
            this.Name = "ComboBoxView";
            this.Size = new System.Drawing.Size(227, 23);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label mLabel;
        private System.Windows.Forms.ComboBox mComboBox;
        private System.Windows.Forms.ToolTip mToolTip;
    }
}
