namespace Nortadex.Drivers.FusionGC.Views.Status
{
    partial class ModuleStatusView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mModuleStatusGroup = new Persistent.Drivers.Views.ComponentStatusIconGroupBoxView();
            this.mTCDTemperatureLabel = new System.Windows.Forms.Label();
            this.mExternalColumnTemperatureLabel = new System.Windows.Forms.Label();
            this.mFlowManifoldHeaterLabel = new System.Windows.Forms.Label();
            this.mInjectorTemperatureView = new Persistent.Drivers.Views.SetPointActualView();
            this.mFlowManifoldHeaterView = new Persistent.Drivers.Views.TextBoxView();
            this.mColumnHeadPressureView = new Persistent.Drivers.Views.SetPointActualView();
            this.mColumnTemperatureView = new Persistent.Drivers.Views.SetPointActualView();
            this.mExternalColumnTemperature = new Persistent.Drivers.Views.TextBoxView();
            this.mTCDTemperature = new Persistent.Drivers.Views.TextBoxView();
            this.mModuleStatusGroup.WorkingArea.SuspendLayout();
            this.mModuleStatusGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // mModuleStatusGroup
            // 
            this.mModuleStatusGroup.DisplayName = "Module";
            this.mModuleStatusGroup.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mModuleStatusGroup.Location = new System.Drawing.Point(4, 3);
            this.mModuleStatusGroup.Name = "mModuleStatusGroup";
            this.mModuleStatusGroup.Padding = new System.Windows.Forms.Padding(0, 7, 0, 0);
            this.mModuleStatusGroup.ReadOnlyState = true;
            this.mModuleStatusGroup.Size = new System.Drawing.Size(462, 215);
            this.mModuleStatusGroup.TabIndex = 0;
            this.mModuleStatusGroup.Value = 0;
            // 
            // mModuleStatusGroup.WorkingArea
            // 
            this.mModuleStatusGroup.WorkingArea.Controls.Add(this.mTCDTemperatureLabel);
            this.mModuleStatusGroup.WorkingArea.Controls.Add(this.mExternalColumnTemperatureLabel);
            this.mModuleStatusGroup.WorkingArea.Controls.Add(this.mFlowManifoldHeaterLabel);
            this.mModuleStatusGroup.WorkingArea.Controls.Add(this.mInjectorTemperatureView);
            this.mModuleStatusGroup.WorkingArea.Controls.Add(this.mFlowManifoldHeaterView);
            this.mModuleStatusGroup.WorkingArea.Controls.Add(this.mColumnHeadPressureView);
            this.mModuleStatusGroup.WorkingArea.Controls.Add(this.mColumnTemperatureView);
            this.mModuleStatusGroup.WorkingArea.Controls.Add(this.mExternalColumnTemperature);
            this.mModuleStatusGroup.WorkingArea.Controls.Add(this.mTCDTemperature);
            this.mModuleStatusGroup.WorkingArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mModuleStatusGroup.WorkingArea.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mModuleStatusGroup.WorkingArea.Location = new System.Drawing.Point(0, 7);
            this.mModuleStatusGroup.WorkingArea.Name = "WorkingArea";
            this.mModuleStatusGroup.WorkingArea.Padding = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.mModuleStatusGroup.WorkingArea.Size = new System.Drawing.Size(462, 208);
            this.mModuleStatusGroup.WorkingArea.TabIndex = 1;
            this.mModuleStatusGroup.WorkingArea.TabStop = false;
            // 
            // mTCDTemperatureLabel
            // 
            this.mTCDTemperatureLabel.AutoSize = true;
            this.mTCDTemperatureLabel.Location = new System.Drawing.Point(7, 177);
            this.mTCDTemperatureLabel.Name = "mTCDTemperatureLabel";
            this.mTCDTemperatureLabel.Size = new System.Drawing.Size(93, 13);
            this.mTCDTemperatureLabel.TabIndex = 12;
            this.mTCDTemperatureLabel.Text = "TCD temperature";
            // 
            // mExternalColumnTemperatureLabel
            // 
            this.mExternalColumnTemperatureLabel.AutoSize = true;
            this.mExternalColumnTemperatureLabel.Location = new System.Drawing.Point(7, 150);
            this.mExternalColumnTemperatureLabel.Name = "mExternalColumnTemperatureLabel";
            this.mExternalColumnTemperatureLabel.Size = new System.Drawing.Size(155, 13);
            this.mExternalColumnTemperatureLabel.TabIndex = 11;
            this.mExternalColumnTemperatureLabel.Text = "External column temperature";
            // 
            // mFlowManifoldHeaterLabel
            // 
            this.mFlowManifoldHeaterLabel.AutoSize = true;
            this.mFlowManifoldHeaterLabel.Location = new System.Drawing.Point(8, 27);
            this.mFlowManifoldHeaterLabel.Name = "mFlowManifoldHeaterLabel";
            this.mFlowManifoldHeaterLabel.Size = new System.Drawing.Size(117, 13);
            this.mFlowManifoldHeaterLabel.TabIndex = 10;
            this.mFlowManifoldHeaterLabel.Text = "Flow manifold heater";
            // 
            // mInjectorTemperatureView
            // 
            this.mInjectorTemperatureView.ActualValue = "0";
            this.mInjectorTemperatureView.DisplayName = "Injector temperature";
            this.mInjectorTemperatureView.Location = new System.Drawing.Point(7, 52);
            this.mInjectorTemperatureView.Margin = new System.Windows.Forms.Padding(0);
            this.mInjectorTemperatureView.Name = "mInjectorTemperatureView";
            this.mInjectorTemperatureView.ReadOnlyState = true;
            this.mInjectorTemperatureView.SetPointLabelVisible = true;
            this.mInjectorTemperatureView.SetPointValue = null;
            this.mInjectorTemperatureView.SetPointWidth = 163;
            this.mInjectorTemperatureView.Size = new System.Drawing.Size(444, 23);
            this.mInjectorTemperatureView.TabIndex = 9;
            this.mInjectorTemperatureView.Unit = null;
            // 
            // mFlowManifoldHeaterView
            // 
            this.mFlowManifoldHeaterView.AutoSize = true;
            this.mFlowManifoldHeaterView.DisplayName = "Actual";
            this.mFlowManifoldHeaterView.Location = new System.Drawing.Point(184, 22);
            this.mFlowManifoldHeaterView.MinimumSize = new System.Drawing.Size(23, 23);
            this.mFlowManifoldHeaterView.Name = "mFlowManifoldHeaterView";
            this.mFlowManifoldHeaterView.ReadOnlyState = true;
            this.mFlowManifoldHeaterView.Size = new System.Drawing.Size(105, 23);
            this.mFlowManifoldHeaterView.TabIndex = 0;
            this.mFlowManifoldHeaterView.Value = "0";
            this.mFlowManifoldHeaterView.ValuePanelWidth = 60;
            // 
            // mColumnHeadPressureView
            // 
            this.mColumnHeadPressureView.ActualValue = null;
            this.mColumnHeadPressureView.DisplayName = "Column head pressure";
            this.mColumnHeadPressureView.Location = new System.Drawing.Point(7, 114);
            this.mColumnHeadPressureView.Margin = new System.Windows.Forms.Padding(0);
            this.mColumnHeadPressureView.Name = "mColumnHeadPressureView";
            this.mColumnHeadPressureView.ReadOnlyState = true;
            this.mColumnHeadPressureView.SetPointLabelVisible = true;
            this.mColumnHeadPressureView.SetPointValue = null;
            this.mColumnHeadPressureView.SetPointWidth = 163;
            this.mColumnHeadPressureView.Size = new System.Drawing.Size(444, 23);
            this.mColumnHeadPressureView.TabIndex = 8;
            this.mColumnHeadPressureView.Unit = null;
            // 
            // mColumnTemperatureView
            // 
            this.mColumnTemperatureView.ActualValue = null;
            this.mColumnTemperatureView.DisplayName = "Column temperature";
            this.mColumnTemperatureView.Location = new System.Drawing.Point(7, 82);
            this.mColumnTemperatureView.Margin = new System.Windows.Forms.Padding(0);
            this.mColumnTemperatureView.Name = "mColumnTemperatureView";
            this.mColumnTemperatureView.ReadOnlyState = true;
            this.mColumnTemperatureView.SetPointLabelVisible = true;
            this.mColumnTemperatureView.SetPointValue = null;
            this.mColumnTemperatureView.SetPointWidth = 163;
            this.mColumnTemperatureView.Size = new System.Drawing.Size(444, 23);
            this.mColumnTemperatureView.TabIndex = 7;
            this.mColumnTemperatureView.Unit = null;
            // 
            // mExternalColumnTemperature
            // 
            this.mExternalColumnTemperature.AutoSize = true;
            this.mExternalColumnTemperature.DisplayName = "Actual";
            this.mExternalColumnTemperature.Location = new System.Drawing.Point(184, 145);
            this.mExternalColumnTemperature.MinimumSize = new System.Drawing.Size(10, 23);
            this.mExternalColumnTemperature.Name = "mExternalColumnTemperature";
            this.mExternalColumnTemperature.ReadOnlyState = true;
            this.mExternalColumnTemperature.Size = new System.Drawing.Size(105, 23);
            this.mExternalColumnTemperature.TabIndex = 2;
            this.mExternalColumnTemperature.Value = "";
            this.mExternalColumnTemperature.ValuePanelWidth = 60;
            // 
            // mTCDTemperature
            // 
            this.mTCDTemperature.AutoSize = true;
            this.mTCDTemperature.DisplayName = "Actual";
            this.mTCDTemperature.Location = new System.Drawing.Point(184, 174);
            this.mTCDTemperature.MinimumSize = new System.Drawing.Size(10, 23);
            this.mTCDTemperature.Name = "mTCDTemperature";
            this.mTCDTemperature.ReadOnlyState = true;
            this.mTCDTemperature.Size = new System.Drawing.Size(105, 23);
            this.mTCDTemperature.TabIndex = 1;
            this.mTCDTemperature.Value = "";
            this.mTCDTemperature.ValuePanelWidth = 60;
            // 
            // ModuleStatusView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mModuleStatusGroup);
            this.Name = "ModuleStatusView";
            this.Size = new System.Drawing.Size(469, 226);
            this.mModuleStatusGroup.WorkingArea.ResumeLayout(false);
            this.mModuleStatusGroup.WorkingArea.PerformLayout();
            this.mModuleStatusGroup.ResumeLayout(false);
            this.mModuleStatusGroup.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private Persistent.Drivers.Views.ComponentStatusIconGroupBoxView mModuleStatusGroup;
        private Persistent.Drivers.Views.SetPointActualView mColumnTemperatureView;
        private Persistent.Drivers.Views.TextBoxView mExternalColumnTemperature;
        private Persistent.Drivers.Views.TextBoxView mTCDTemperature;
        private Persistent.Drivers.Views.TextBoxView mFlowManifoldHeaterView;
        private Persistent.Drivers.Views.SetPointActualView mColumnHeadPressureView;
        private Persistent.Drivers.Views.SetPointActualView mInjectorTemperatureView;
        private System.Windows.Forms.Label mTCDTemperatureLabel;
        private System.Windows.Forms.Label mExternalColumnTemperatureLabel;
        private System.Windows.Forms.Label mFlowManifoldHeaterLabel;
    }
}
