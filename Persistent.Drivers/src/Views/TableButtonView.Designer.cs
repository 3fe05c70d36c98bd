namespace Persistent.Drivers.Views
{
    partial class TableButtonView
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
            this.mButtonsPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.mAddButton = new Persistent.Drivers.TestableControls.TestableButton();
            this.mRemoveButton = new Persistent.Drivers.TestableControls.TestableButton();
            this.mClearAllButton = new Persistent.Drivers.TestableControls.TestableButton();
            this.mToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.mButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mButtonsPanel
            // 
            this.mButtonsPanel.Controls.Add(this.mAddButton);
            this.mButtonsPanel.Controls.Add(this.mRemoveButton);
            this.mButtonsPanel.Controls.Add(this.mClearAllButton);
            this.mButtonsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mButtonsPanel.Location = new System.Drawing.Point(0, 0);
            this.mButtonsPanel.Margin = new System.Windows.Forms.Padding(0);
            this.mButtonsPanel.Name = "mButtonsPanel";
            this.mButtonsPanel.Size = new System.Drawing.Size(420, 24);
            this.mButtonsPanel.TabIndex = 0;
            // 
            // mAddButton
            // 
            this.mAddButton.Enabled = false;
            this.mAddButton.Margin = new System.Windows.Forms.Padding(1);
            this.mAddButton.Name = "mAddButton";
            this.mAddButton.Size = new System.Drawing.Size(22, 22);
            this.mAddButton.TabIndex = 0;
            this.mAddButton.Text = "+";
            this.mAddButton.UseVisualStyleBackColor = true;
            this.mAddButton.Click += new System.EventHandler(this.mAddButton_Click);
            // 
            // mRemoveButton
            // 
            this.mRemoveButton.Enabled = false;
            this.mRemoveButton.Margin = new System.Windows.Forms.Padding(1);
            this.mRemoveButton.Name = "mRemoveButton";
            this.mRemoveButton.Size = new System.Drawing.Size(22, 22);
            this.mRemoveButton.TabIndex = 1;
            this.mRemoveButton.Text = "-";
            this.mRemoveButton.UseVisualStyleBackColor = true;
            this.mRemoveButton.Click += new System.EventHandler(this.mRemoveButton_Click);
            // 
            // mClearAllButton
            // 
            this.mClearAllButton.Enabled = false;
            this.mClearAllButton.Margin = new System.Windows.Forms.Padding(1);
            this.mClearAllButton.Name = "mClearAllButton";
            this.mClearAllButton.Size = new System.Drawing.Size(22, 22);
            this.mClearAllButton.TabIndex = 2;
            this.mClearAllButton.Text = "x";
            this.mClearAllButton.UseVisualStyleBackColor = true;
            this.mClearAllButton.Click += new System.EventHandler(this.mClearAllButton_Click);
            // 
            // TableButtonView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mButtonsPanel);
            this.Name = "TableButtonView";
            this.Size = new System.Drawing.Size(420, 24);
            this.mButtonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel mButtonsPanel;
        private Persistent.Drivers.TestableControls.TestableButton mAddButton;
        private Persistent.Drivers.TestableControls.TestableButton mRemoveButton;
        private Persistent.Drivers.TestableControls.TestableButton mClearAllButton;
        private System.Windows.Forms.ToolTip mToolTip;
    }
}
