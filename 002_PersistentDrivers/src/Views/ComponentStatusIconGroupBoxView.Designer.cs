namespace Persistent.Drivers.Views
{
    partial class ComponentStatusIconGroupBoxView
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
            this.mGroupBoxView = new System.Windows.Forms.GroupBox();
            this.mIcon = new System.Windows.Forms.PictureBox();
            this.mLabel = new System.Windows.Forms.Label();
            this.mToolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.mIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // mGroupBoxView
            // 
            this.mGroupBoxView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mGroupBoxView.Location = new System.Drawing.Point(0, 7);
            this.mGroupBoxView.Name = "mGroupBoxView";
            this.mGroupBoxView.Size = new System.Drawing.Size(293, 189);
            this.mGroupBoxView.TabIndex = 0;
            this.mGroupBoxView.TabStop = false;
            // 
            // mIcon
            // 
            this.mIcon.Location = new System.Drawing.Point(8, 0);
            this.mIcon.Name = "mIcon";
            this.mIcon.Size = new System.Drawing.Size(24, 24);
            this.mIcon.TabIndex = 1;
            this.mIcon.TabStop = false;
            // 
            // mLabel
            // 
            this.mLabel.AutoSize = true;
            this.mLabel.Location = new System.Drawing.Point(32, 6);
            this.mLabel.Name = "mLabel";
            this.mLabel.Size = new System.Drawing.Size(29, 13);
            this.mLabel.TabIndex = 2;
            this.mLabel.Text = "label";
            this.mLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mToolTip
            // 
            this.mToolTip.InitialDelay = 2000;
            // 
            // ComponentStatusIconGroupBoxView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mIcon);
            this.Controls.Add(this.mLabel);
            this.Controls.Add(this.mGroupBoxView);
            this.Name = "ComponentStatusIconGroupBoxView";
            this.Padding = new System.Windows.Forms.Padding(0, 7, 0, 0);
            this.Size = new System.Drawing.Size(293, 196);
            ((System.ComponentModel.ISupportInitialize)(this.mIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox mGroupBoxView;
        private System.Windows.Forms.PictureBox mIcon;
        private System.Windows.Forms.Label mLabel;
        private System.Windows.Forms.ToolTip mToolTip;
    }
}
