namespace Persistent.Drivers.Views
{
    partial class TextBoxView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.mLabel = new System.Windows.Forms.Label();
            this.mValuePanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // mLabel
            // 
            this.mLabel.Location = new System.Drawing.Point(0, 0);
            this.mLabel.Margin = new System.Windows.Forms.Padding(0);
            this.mLabel.Name = "mLabel";
            this.mLabel.Size = new System.Drawing.Size(106, 22);
            this.mLabel.TabIndex = 1;
            this.mLabel.Text = "mLabel";
            this.mLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mValuePanel
            // 
            this.mValuePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mValuePanel.Location = new System.Drawing.Point(106, 1);
            this.mValuePanel.Margin = new System.Windows.Forms.Padding(0);
            this.mValuePanel.Name = "mValuePanel";
            this.mValuePanel.Size = new System.Drawing.Size(121, 22);
            this.mValuePanel.TabIndex = 2;
            this.mValuePanel.Resize += new System.EventHandler(this.mValuePanel_Resize);
            // 
            // TextBoxView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.mValuePanel);
            this.Controls.Add(this.mLabel);
            this.MinimumSize = new System.Drawing.Size(0, 23);
            this.Name = "TextBoxView";
            this.Size = new System.Drawing.Size(227, 24);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TextBoxView_MouseDown);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label mLabel;
        private System.Windows.Forms.ToolTip mToolTip;
        private System.Windows.Forms.Panel mValuePanel;
    }
}
