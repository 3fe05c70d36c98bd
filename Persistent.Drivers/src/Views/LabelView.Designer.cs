namespace Persistent.Drivers.Views
{
    partial class LabelView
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
            this.mValueLabel = new System.Windows.Forms.Label();
            this.mToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // mLabel
            // 
            this.mLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mLabel.Location = new System.Drawing.Point(0, 0);
            this.mLabel.Margin = new System.Windows.Forms.Padding(0);
            this.mLabel.Name = "mLabel";
            this.mLabel.Size = new System.Drawing.Size(106, 22);
            this.mLabel.TabIndex = 0;
            this.mLabel.Text = "mLabel";
            this.mLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mValueLabel
            // 
            this.mValueLabel.Dock = System.Windows.Forms.DockStyle.Right;
            this.mValueLabel.Location = new System.Drawing.Point(106, 0);
            this.mValueLabel.Margin = new System.Windows.Forms.Padding(0);
            this.mValueLabel.Name = "mValueLabel";
            this.mValueLabel.Size = new System.Drawing.Size(121, 22);
            this.mValueLabel.TabIndex = 1;
            this.mValueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // mToolTip
            // 
            this.mToolTip.InitialDelay = 2000;
            // 
            // LabelView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mLabel);
            this.Controls.Add(this.mValueLabel);
            this.Name = "LabelView";
            this.Size = new System.Drawing.Size(227, 22);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label mLabel;
        private System.Windows.Forms.Label mValueLabel;
        private System.Windows.Forms.ToolTip mToolTip;
    }
}
