namespace Persistent.Drivers.Views
{
    partial class CheckBoxView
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
            this.mCheckBox = new System.Windows.Forms.CheckBox();
            this.mToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // mCheckBox
            // 
            this.mCheckBox.AutoSize = true;
            this.mCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.mCheckBox.Location = new System.Drawing.Point(0, 0);
            this.mCheckBox.Name = "mCheckBox";
            this.mCheckBox.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.mCheckBox.Size = new System.Drawing.Size(118, 18);
            this.mCheckBox.TabIndex = 0;
            this.mCheckBox.Text = "mCheckBox";
            this.mCheckBox.UseVisualStyleBackColor = false;
            this.mCheckBox.CheckedChanged += new System.EventHandler(this.mCheckBox_CheckedChanged);
            // 
            // mToolTip
            // 
            this.mToolTip.InitialDelay = 2000;
            // 
            // CheckBoxView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mCheckBox);
            this.Name = "CheckBoxView";
            this.Size = new System.Drawing.Size(118, 18);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox mCheckBox;
        private System.Windows.Forms.ToolTip mToolTip;
    }
}
