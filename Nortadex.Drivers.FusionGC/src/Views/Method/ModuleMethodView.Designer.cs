namespace Nortadex.Drivers.FusionGC.Views.Method
{
    partial class ModuleMethodView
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
            this.mInjectorGroup = new System.Windows.Forms.GroupBox();
            this.mBackFlushTimeView = new Persistent.Drivers.Views.TextBoxView();
            this.mInjectTimeView = new Persistent.Drivers.Views.TextBoxView();
            this.mInjectorTemperatureView = new Persistent.Drivers.Views.TextBoxView();
            this.mDetectorGroup = new System.Windows.Forms.GroupBox();
            this.mSensitivityView = new Persistent.Drivers.Views.ComboBoxView();
            this.mDataRateView = new Persistent.Drivers.Views.ComboBoxView();
            this.mDataRateView2 = new Persistent.Drivers.Views.ComboBoxView();
            this.mColumnGroup = new System.Windows.Forms.GroupBox();
            this.mColumnTemperatureProgramView = new Persistent.Drivers.Views.TableWithButtonView();
            this.mColumnPressureView = new Persistent.Drivers.Views.TextBoxView();
            this.mDisableModuleView = new Persistent.Drivers.Views.CheckBoxView();
            this.mInjectorGroup.SuspendLayout();
            this.mDetectorGroup.SuspendLayout();
            this.mColumnGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // mInjectorGroup
            // 
            this.mInjectorGroup.Controls.Add(this.mBackFlushTimeView);
            this.mInjectorGroup.Controls.Add(this.mInjectTimeView);
            this.mInjectorGroup.Controls.Add(this.mInjectorTemperatureView);
            this.mInjectorGroup.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mInjectorGroup.Location = new System.Drawing.Point(4, 39);
            this.mInjectorGroup.Name = "mInjectorGroup";
            this.mInjectorGroup.Size = new System.Drawing.Size(249, 112);
            this.mInjectorGroup.TabIndex = 0;
            this.mInjectorGroup.TabStop = false;
            this.mInjectorGroup.Text = "Injector - Fixed volume";
            // 
            // mBackFlushTimeView
            // 
            this.mBackFlushTimeView.AutoSize = true;
            this.mBackFlushTimeView.DisplayName = "Backflush time";
            this.mBackFlushTimeView.Location = new System.Drawing.Point(6, 79);
            this.mBackFlushTimeView.MinimumSize = new System.Drawing.Size(131, 23);
            this.mBackFlushTimeView.Name = "mBackFlushTimeView";
            this.mBackFlushTimeView.ReadOnlyState = false;
            this.mBackFlushTimeView.Size = new System.Drawing.Size(235, 23);
            this.mBackFlushTimeView.TabIndex = 2;
            this.mBackFlushTimeView.Value = "";
            this.mBackFlushTimeView.ValuePanelWidth = 121;
            // 
            // mInjectTimeView
            // 
            this.mInjectTimeView.AutoSize = true;
            this.mInjectTimeView.DisplayName = "Inject time";
            this.mInjectTimeView.Location = new System.Drawing.Point(6, 49);
            this.mInjectTimeView.MinimumSize = new System.Drawing.Size(131, 23);
            this.mInjectTimeView.Name = "mInjectTimeView";
            this.mInjectTimeView.ReadOnlyState = false;
            this.mInjectTimeView.Size = new System.Drawing.Size(235, 23);
            this.mInjectTimeView.TabIndex = 1;
            this.mInjectTimeView.Value = "";
            this.mInjectTimeView.ValuePanelWidth = 121;
            // 
            // mInjectorTemperatureView
            // 
            this.mInjectorTemperatureView.AutoSize = true;
            this.mInjectorTemperatureView.DisplayName = "Temperature";
            this.mInjectorTemperatureView.Location = new System.Drawing.Point(6, 20);
            this.mInjectorTemperatureView.MinimumSize = new System.Drawing.Size(131, 23);
            this.mInjectorTemperatureView.Name = "mInjectorTemperatureView";
            this.mInjectorTemperatureView.ReadOnlyState = false;
            this.mInjectorTemperatureView.Size = new System.Drawing.Size(235, 23);
            this.mInjectorTemperatureView.TabIndex = 0;
            this.mInjectorTemperatureView.Value = "";
            this.mInjectorTemperatureView.ValuePanelWidth = 121;
            // 
            // mDetectorGroup
            // 
            this.mDetectorGroup.Controls.Add(this.mSensitivityView);
            this.mDetectorGroup.Controls.Add(this.mDataRateView);
            this.mDetectorGroup.Controls.Add(this.mDataRateView2);
            this.mDetectorGroup.Location = new System.Drawing.Point(259, 39);
            this.mDetectorGroup.Name = "mDetectorGroup";
            this.mDetectorGroup.Size = new System.Drawing.Size(241, 112);
            this.mDetectorGroup.TabIndex = 2;
            this.mDetectorGroup.TabStop = false;
            this.mDetectorGroup.Text = "Detector - TCD";
            // 
            // mSensitivityView
            // 
            this.mSensitivityView.ComboBoxWidth = 121;
            this.mSensitivityView.DisplayName = "Sensitivity";
            this.mSensitivityView.Location = new System.Drawing.Point(7, 49);
            this.mSensitivityView.MinimumSize = new System.Drawing.Size(131, 0);
            this.mSensitivityView.Name = "mSensitivityView";
            this.mSensitivityView.ReadOnlyState = false;
            this.mSensitivityView.Size = new System.Drawing.Size(227, 23);
            this.mSensitivityView.TabIndex = 1;
            this.mSensitivityView.Value = -1;
            // 
            // mDataRateView
            // 
            this.mDataRateView.ComboBoxWidth = 121;
            this.mDataRateView.DisplayName = "Data rate";
            this.mDataRateView.Location = new System.Drawing.Point(7, 20);
            this.mDataRateView.MinimumSize = new System.Drawing.Size(131, 0);
            this.mDataRateView.Name = "mDataRateView";
            this.mDataRateView.ReadOnlyState = false;
            this.mDataRateView.Size = new System.Drawing.Size(227, 23);
            this.mDataRateView.TabIndex = 0;
            this.mDataRateView.Value = -1;
            // 
            // mDataRateView2
            // 
            this.mDataRateView2.ComboBoxWidth = 121;
            this.mDataRateView2.DisplayName = "Data rate";
            this.mDataRateView2.Location = new System.Drawing.Point(7, 20);
            this.mDataRateView2.MinimumSize = new System.Drawing.Size(131, 0);
            this.mDataRateView2.Name = "mDataRateView2";
            this.mDataRateView2.ReadOnlyState = false;
            this.mDataRateView2.Size = new System.Drawing.Size(227, 23);
            this.mDataRateView2.TabIndex = 0;
            this.mDataRateView2.Value = -1;
            // 
            // mColumnGroup
            // 
            this.mColumnGroup.Controls.Add(this.mColumnTemperatureProgramView);
            this.mColumnGroup.Controls.Add(this.mColumnPressureView);
            this.mColumnGroup.Location = new System.Drawing.Point(4, 154);
            this.mColumnGroup.Name = "mColumnGroup";
            this.mColumnGroup.Size = new System.Drawing.Size(496, 278);
            this.mColumnGroup.TabIndex = 1;
            this.mColumnGroup.TabStop = false;
            this.mColumnGroup.Text = "Column - Rt-Alumina Bond/KCl, 0.25mm (10m) [Rtx-5 (1m)]";
            // 
            // mColumnTemperatureProgramView
            // 
            this.mColumnTemperatureProgramView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.mColumnTemperatureProgramView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.None;
            this.mColumnTemperatureProgramView.BackColor = System.Drawing.SystemColors.Window;
            this.mColumnTemperatureProgramView.BackgroundColor = System.Drawing.SystemColors.Window;
            this.mColumnTemperatureProgramView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mColumnTemperatureProgramView.ButtonsPosition = Persistent.Drivers.Views.DockPosition.Right;
            this.mColumnTemperatureProgramView.ButtonsWidth = 24;
            this.mColumnTemperatureProgramView.DisplayName = null;
            this.mColumnTemperatureProgramView.Location = new System.Drawing.Point(6, 52);
            this.mColumnTemperatureProgramView.Name = "mColumnTemperatureProgramView";
            this.mColumnTemperatureProgramView.ReadOnlyState = false;
            this.mColumnTemperatureProgramView.Size = new System.Drawing.Size(375, 202);
            this.mColumnTemperatureProgramView.TabIndex = 0;
            this.mColumnTemperatureProgramView.TableBorderStyle = System.Windows.Forms.BorderStyle.None;
            // 
            // mColumnPressureView
            // 
            this.mColumnPressureView.AutoSize = true;
            this.mColumnPressureView.DisplayName = "Column pressure";
            this.mColumnPressureView.Location = new System.Drawing.Point(6, 23);
            this.mColumnPressureView.MinimumSize = new System.Drawing.Size(131, 23);
            this.mColumnPressureView.Name = "mColumnPressureView";
            this.mColumnPressureView.ReadOnlyState = false;
            this.mColumnPressureView.Size = new System.Drawing.Size(235, 23);
            this.mColumnPressureView.TabIndex = 1;
            this.mColumnPressureView.Value = "";
            this.mColumnPressureView.ValuePanelWidth = 121;
            // 
            // mDisableModuleView
            // 
            this.mDisableModuleView.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mDisableModuleView.DisplayName = "Disable module";
            this.mDisableModuleView.Location = new System.Drawing.Point(10, 9);
            this.mDisableModuleView.Name = "mDisableModuleView";
            this.mDisableModuleView.ReadOnlyState = false;
            this.mDisableModuleView.Size = new System.Drawing.Size(227, 21);
            this.mDisableModuleView.TabIndex = 3;
            this.mDisableModuleView.Value = false;
            // 
            // ModuleMethodView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mDisableModuleView);
            this.Controls.Add(this.mColumnGroup);
            this.Controls.Add(this.mDetectorGroup);
            this.Controls.Add(this.mInjectorGroup);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ModuleMethodView";
            this.Size = new System.Drawing.Size(509, 440);
            this.mInjectorGroup.ResumeLayout(false);
            this.mInjectorGroup.PerformLayout();
            this.mDetectorGroup.ResumeLayout(false);
            this.mColumnGroup.ResumeLayout(false);
            this.mColumnGroup.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox mInjectorGroup;
        private Persistent.Drivers.Views.TextBoxView mInjectorTemperatureView;
        private Persistent.Drivers.Views.TextBoxView mBackFlushTimeView;
        private Persistent.Drivers.Views.TextBoxView mInjectTimeView;
        private System.Windows.Forms.GroupBox mDetectorGroup;
        private Persistent.Drivers.Views.ComboBoxView mSensitivityView;
        private Persistent.Drivers.Views.ComboBoxView mDataRateView;
        private Persistent.Drivers.Views.ComboBoxView mDataRateView2;
        private System.Windows.Forms.GroupBox mColumnGroup;
        private Persistent.Drivers.Views.TextBoxView mColumnPressureView;
        private Persistent.Drivers.Views.TableWithButtonView mColumnTemperatureProgramView;
        private Persistent.Drivers.Views.CheckBoxView mDisableModuleView;
    }
}
