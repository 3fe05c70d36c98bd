namespace Persistent.Drivers.Views
{
    partial class ExpandGroupBoxView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExpandGroupBoxView));
            this.components = new System.ComponentModel.Container();
            this.mToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.mExpandGroup = new System.Windows.Forms.GroupBox();
            this.mExpandArea = new System.Windows.Forms.Panel();
            this.mExpandIcon = new System.Windows.Forms.PictureBox();
            this.mExpandGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mExpandIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // mToolTip
            // 
            this.mToolTip.InitialDelay = 2000;
            // 
            // mExpandGroup
            // 
            this.mExpandGroup.Controls.Add(this.mExpandArea);
            this.mExpandGroup.Controls.Add(this.mExpandIcon);
            resources.ApplyResources(this.mExpandGroup, "mExpandGroup");
            this.mExpandGroup.Name = "mExpandGroup";
            this.mExpandGroup.TabStop = false;
            // 
            // mExpandArea
            // 
            resources.ApplyResources(this.mExpandArea, "mExpandArea");
            this.mExpandArea.Name = "mExpandArea";
            // 
            // mExpandIcon
            // 
            this.mExpandIcon.BackgroundImage = global::Persistent.Drivers.Views.IconsResources.Minus;
            this.mExpandIcon.InitialImage = global::Persistent.Drivers.Views.IconsResources.Minus;
            resources.ApplyResources(this.mExpandIcon, "mExpandIcon");
            this.mExpandIcon.Name = "mExpandIcon";
            this.mExpandIcon.TabStop = false;
            this.mExpandIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.mExpandIcon_MouseClick);
            this.mExpandIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.mExpandIcon_MouseDoubleClick);
            // 
            // ExpandGroupBoxView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mExpandGroup);
            this.Name = "ExpandGroupBoxView";
            this.mExpandGroup.ResumeLayout(false);
            this.mExpandGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mExpandIcon)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolTip mToolTip;
        private System.Windows.Forms.GroupBox mExpandGroup;
        private System.Windows.Forms.PictureBox mExpandIcon;
        private System.Windows.Forms.Panel mExpandArea;
    }
}
