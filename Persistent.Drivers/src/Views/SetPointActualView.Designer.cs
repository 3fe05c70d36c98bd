namespace Persistent.Drivers.Views
{
    partial class SetPointActualView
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
            this.mNameLabel = new System.Windows.Forms.Label();
            this.mSetPointLabel = new System.Windows.Forms.Label();
            this.mActualLabel = new System.Windows.Forms.Label();
            this.mUnitLabel = new System.Windows.Forms.Label();
            this.mToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // mNameLabel
            // 
            this.mNameLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mNameLabel.Location = new System.Drawing.Point(0, 0);
            this.mNameLabel.Margin = new System.Windows.Forms.Padding(0);
            this.mNameLabel.Name = "mNameLabel";
            this.mNameLabel.Size = new System.Drawing.Size(142, 23);
            this.mNameLabel.TabIndex = 0;
            this.mNameLabel.Text = "mNameLabel";
            this.mNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mSetPointLabel
            // 
            this.mSetPointLabel.Dock = System.Windows.Forms.DockStyle.Right;
            this.mSetPointLabel.Location = new System.Drawing.Point(142, 0);
            this.mSetPointLabel.Margin = new System.Windows.Forms.Padding(0);
            this.mSetPointLabel.Name = "mSetPointLabel";
            this.mSetPointLabel.Size = new System.Drawing.Size(163, 23);
            this.mSetPointLabel.TabIndex = 1;
            this.mSetPointLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // mActualLabel
            // 
            this.mActualLabel.Dock = System.Windows.Forms.DockStyle.Right;
            this.mActualLabel.Location = new System.Drawing.Point(305, 0);
            this.mActualLabel.Margin = new System.Windows.Forms.Padding(0);
            this.mActualLabel.Name = "mActualLabel";
            this.mActualLabel.Size = new System.Drawing.Size(90, 23);
            this.mActualLabel.TabIndex = 2;
            this.mActualLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // mUnitLabel
            // 
            this.mUnitLabel.Dock = System.Windows.Forms.DockStyle.Right;
            this.mUnitLabel.Location = new System.Drawing.Point(395, 0);
            this.mUnitLabel.Margin = new System.Windows.Forms.Padding(0);
            this.mUnitLabel.Name = "mUnitLabel";
            this.mUnitLabel.Size = new System.Drawing.Size(45, 23);
            this.mUnitLabel.TabIndex = 3;
            this.mUnitLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mToolTip
            // 
            this.mToolTip.InitialDelay = 2000;
            // 
            // SetPointActualView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mNameLabel);
            this.Controls.Add(this.mSetPointLabel);
            this.Controls.Add(this.mActualLabel);
            this.Controls.Add(this.mUnitLabel);
            this.Name = "SetPointActualView";
            this.Size = new System.Drawing.Size(440, 23);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label mNameLabel;
        private System.Windows.Forms.Label mSetPointLabel;
        private System.Windows.Forms.Label mActualLabel;
        private System.Windows.Forms.Label mUnitLabel;
        private System.Windows.Forms.ToolTip mToolTip;
    }
}
