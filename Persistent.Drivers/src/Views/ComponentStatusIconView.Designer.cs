namespace Persistent.Drivers.Views
{
    partial class ComponentStatusIconView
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
            this.mLabel = new System.Windows.Forms.Label();
            this.mIcon = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.mIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // mLabel
            // 
            this.mLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mLabel.AutoSize = true;
            this.mLabel.Location = new System.Drawing.Point(28, 5);
            this.mLabel.Name = "mLabel";
            this.mLabel.Size = new System.Drawing.Size(29, 13);
            this.mLabel.TabIndex = 0;
            this.mLabel.Text = "label";
            this.mLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mLabel.Resize += new System.EventHandler(this.mLabel_Resize);
            // 
            // mIcon
            // 
            this.mIcon.Dock = System.Windows.Forms.DockStyle.Left;
            this.mIcon.InitialImage = global::Persistent.Drivers.Views.IconsResources.ready_24;
            this.mIcon.Location = new System.Drawing.Point(0, 0);
            this.mIcon.Name = "mIcon";
            this.mIcon.Size = new System.Drawing.Size(26, 26);
            this.mIcon.TabIndex = 1;
            this.mIcon.TabStop = false;
            // 
            // ComponentStatusIconView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mIcon);
            this.Controls.Add(this.mLabel);
            this.Name = "ComponentStatusIconView";
            this.Size = new System.Drawing.Size(57, 26);
            ((System.ComponentModel.ISupportInitialize)(this.mIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label mLabel;
        private System.Windows.Forms.PictureBox mIcon;
        private System.Windows.Forms.ToolTip mToolTip;
    }
}
