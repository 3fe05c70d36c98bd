namespace Persistent.Drivers.Views
{
    partial class StatusBarView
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
            this.mStatusStrip = new System.Windows.Forms.StatusStrip();
            this.mMessageLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.mProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.mStatusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // mStatusStrip
            // 
            this.mStatusStrip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mMessageLabel,
            this.mProgressBar});
            this.mStatusStrip.Location = new System.Drawing.Point(0, 0);
            this.mStatusStrip.Name = "mStatusStrip";
            this.mStatusStrip.SizingGrip = false;
            this.mStatusStrip.Size = new System.Drawing.Size(400, 22);
            this.mStatusStrip.TabIndex = 0;
            // 
            // mMessageLabel
            // 
            this.mMessageLabel.Name = "mMessageLabel";
            this.mMessageLabel.Size = new System.Drawing.Size(283, 17);
            this.mMessageLabel.Spring = true;
            this.mMessageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mProgressBar
            // 
            this.mProgressBar.Name = "mProgressBar";
            this.mProgressBar.Size = new System.Drawing.Size(100, 16);
            this.mProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.mProgressBar.Visible = false;
            // 
            // StatusBarView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mStatusStrip);
            this.Name = "StatusBarView";
            this.Size = new System.Drawing.Size(400, 22);
            this.mStatusStrip.ResumeLayout(false);
            this.mStatusStrip.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.StatusStrip mStatusStrip;
        private System.Windows.Forms.ToolStripStatusLabel mMessageLabel;
        private System.Windows.Forms.ToolStripProgressBar mProgressBar;
    }
}
