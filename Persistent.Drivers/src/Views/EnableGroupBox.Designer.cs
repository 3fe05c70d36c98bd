namespace Persistent.Drivers.Views
{
    partial class EnableGroupBox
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
            this.mToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.mEnableCheckBoxView = new Persistent.Drivers.Views.CheckBoxView();
            this.SuspendLayout();
            // 
            // mGroupBoxView
            // 
            this.mGroupBoxView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mGroupBoxView.Location = new System.Drawing.Point(0, 4);
            this.mGroupBoxView.Name = "mGroupBoxView";
            this.mGroupBoxView.Size = new System.Drawing.Size(293, 192);
            this.mGroupBoxView.TabIndex = 0;
            this.mGroupBoxView.TabStop = false;
            // 
            // mToolTip
            // 
            this.mToolTip.AutoPopDelay = 5000;
            this.mToolTip.InitialDelay = 2000;
            this.mToolTip.ReshowDelay = 100;
            // 
            // mEnableCheckBoxView
            // 
            this.mEnableCheckBoxView.AutoSize = true;
            this.mEnableCheckBoxView.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mEnableCheckBoxView.DisplayName = "mEnableCheckBox";
            this.mEnableCheckBoxView.Location = new System.Drawing.Point(12, 0);
            this.mEnableCheckBoxView.Name = "mEnableCheckBoxView";
            this.mEnableCheckBoxView.ReadOnlyState = false;
            this.mEnableCheckBoxView.Size = new System.Drawing.Size(118, 18);
            this.mEnableCheckBoxView.TabIndex = 1;
            this.mEnableCheckBoxView.Value = false;
            // 
            // EnableGroupBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mEnableCheckBoxView);
            this.Controls.Add(this.mGroupBoxView);
            this.Name = "EnableGroupBox";
            this.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.Size = new System.Drawing.Size(293, 196);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox mGroupBoxView;
        private System.Windows.Forms.ToolTip mToolTip;
        private CheckBoxView mEnableCheckBoxView;
    }
}
