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
            this.mGroupBoxView = new System.Windows.Forms.GroupBox();
            this.mStatusIconView = new Persistent.Drivers.Views.ComponentStatusIconView();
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
            // mStatusIconView
            // 
            this.mStatusIconView.DisplayName = "label";
            this.mStatusIconView.Location = new System.Drawing.Point(8, 0);
            this.mStatusIconView.Name = "mStatusIconView";
            this.mStatusIconView.Size = new System.Drawing.Size(57, 26);
            this.mStatusIconView.TabIndex = 1;
            // 
            // ComponentStatusIconGroupBoxView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mStatusIconView);
            this.Controls.Add(this.mGroupBoxView);
            this.Name = "ComponentStatusIconGroupBoxView";
            this.Padding = new System.Windows.Forms.Padding(0, 7, 0, 0);
            this.Size = new System.Drawing.Size(293, 196);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox mGroupBoxView;
        private ComponentStatusIconView mStatusIconView;
    }
}
