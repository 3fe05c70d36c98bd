namespace Nortadex.Drivers.FusionGC.Views.Status
{
    partial class StatusView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mInstrumentStatus = new Persistent.Drivers.Views.ComponentStatusIconGroupBoxView();
            this.mCommunicationStateView = new Persistent.Drivers.Views.LabelView();
            this.mStatusView = new Persistent.Drivers.Views.LabelView();
            this.mInletTemperatureView = new Persistent.Drivers.Views.SetPointActualView();
            this.mRuntimeView = new Persistent.Drivers.Views.SetPointActualView();
            this.mModuleDStatusView = new ModuleStatusView();
            this.mModuleCStatusView = new ModuleStatusView();
            this.mModuleBStatusView = new ModuleStatusView();
            this.mModuleAStatusView = new ModuleStatusView();
            this.mInstrumentStatus.WorkingArea.SuspendLayout();
            this.mInstrumentStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // mInstrumentStatus
            // 
            this.mInstrumentStatus.DisplayName = "Instrument";
            this.mInstrumentStatus.Location = new System.Drawing.Point(8, 4);
            this.mInstrumentStatus.Name = "mInstrumentStatus";
            this.mInstrumentStatus.Padding = new System.Windows.Forms.Padding(0, 7, 0, 0);
            this.mInstrumentStatus.ReadOnlyState = true;
            this.mInstrumentStatus.Size = new System.Drawing.Size(461, 141);
            this.mInstrumentStatus.TabIndex = 4;
            this.mInstrumentStatus.Value = 0;
            // 
            // mInstrumentStatus.WorkingArea
            // 
            this.mInstrumentStatus.WorkingArea.Controls.Add(this.mCommunicationStateView);
            this.mInstrumentStatus.WorkingArea.Controls.Add(this.mStatusView);
            this.mInstrumentStatus.WorkingArea.Controls.Add(this.mInletTemperatureView);
            this.mInstrumentStatus.WorkingArea.Controls.Add(this.mRuntimeView);
            this.mInstrumentStatus.WorkingArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mInstrumentStatus.WorkingArea.Location = new System.Drawing.Point(0, 7);
            this.mInstrumentStatus.WorkingArea.Name = "WorkingArea";
            this.mInstrumentStatus.WorkingArea.Padding = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.mInstrumentStatus.WorkingArea.Size = new System.Drawing.Size(461, 134);
            this.mInstrumentStatus.WorkingArea.TabIndex = 1;
            this.mInstrumentStatus.WorkingArea.TabStop = false;
            // 
            // mCommunicationStateView
            // 
            this.mCommunicationStateView.AutoSize = true;
            this.mCommunicationStateView.DisplayName = "Communication state";
            this.mCommunicationStateView.Location = new System.Drawing.Point(10, 19);
            this.mCommunicationStateView.MinimumSize = new System.Drawing.Size(131, 21);
            this.mCommunicationStateView.Name = "mCommunicationStateView";
            this.mCommunicationStateView.ReadOnlyState = false;
            this.mCommunicationStateView.Size = new System.Drawing.Size(275, 22);
            this.mCommunicationStateView.TabIndex = 5;
            this.mCommunicationStateView.Value = "Offline";
            this.mCommunicationStateView.ValueAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.mCommunicationStateView.ValueLabelWidth = 121;
            // 
            // mStatusView
            // 
            this.mStatusView.AutoSize = true;
            this.mStatusView.DisplayName = "Status";
            this.mStatusView.Location = new System.Drawing.Point(10, 41);
            this.mStatusView.MinimumSize = new System.Drawing.Size(131, 21);
            this.mStatusView.Name = "mStatusView";
            this.mStatusView.ReadOnlyState = false;
            this.mStatusView.Size = new System.Drawing.Size(275, 22);
            this.mStatusView.TabIndex = 4;
            this.mStatusView.Value = "Offline";
            this.mStatusView.ValueAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.mStatusView.ValueLabelWidth = 121;
            // 
            // mInletTemperatureView
            // 
            this.mInletTemperatureView.ActualValue = null;
            this.mInletTemperatureView.DisplayName = "Front inlet temperature";
            this.mInletTemperatureView.Location = new System.Drawing.Point(9, 87);
            this.mInletTemperatureView.Margin = new System.Windows.Forms.Padding(0);
            this.mInletTemperatureView.Name = "mInletTemperatureView";
            this.mInletTemperatureView.ReadOnlyState = true;
            this.mInletTemperatureView.SetPointLabelVisible = true;
            this.mInletTemperatureView.SetPointValue = null;
            this.mInletTemperatureView.SetPointWidth = 163;
            this.mInletTemperatureView.Size = new System.Drawing.Size(440, 23);
            this.mInletTemperatureView.TabIndex = 3;
            this.mInletTemperatureView.Unit = null;
            // 
            // mRuntimeView
            // 
            this.mRuntimeView.ActualValue = "0.0  C";
            this.mRuntimeView.DisplayName = "Run time";
            this.mRuntimeView.Location = new System.Drawing.Point(9, 63);
            this.mRuntimeView.Margin = new System.Windows.Forms.Padding(0);
            this.mRuntimeView.Name = "mRuntimeView";
            this.mRuntimeView.ReadOnlyState = true;
            this.mRuntimeView.SetPointLabelVisible = true;
            this.mRuntimeView.SetPointValue = null;
            this.mRuntimeView.SetPointWidth = 163;
            this.mRuntimeView.Size = new System.Drawing.Size(440, 23);
            this.mRuntimeView.TabIndex = 0;
            this.mRuntimeView.Unit = null;
            // 
            // mModuleDStatusView
            // 
            this.mModuleDStatusView.IsVisible = true;
            this.mModuleDStatusView.Location = new System.Drawing.Point(471, 362);
            this.mModuleDStatusView.Name = "mModuleDStatusView";
            this.mModuleDStatusView.Size = new System.Drawing.Size(472, 225);
            this.mModuleDStatusView.TabIndex = 3;
            // 
            // mModuleCStatusView
            // 
            this.mModuleCStatusView.IsVisible = true;
            this.mModuleCStatusView.Location = new System.Drawing.Point(3, 362);
            this.mModuleCStatusView.Name = "mModuleCStatusView";
            this.mModuleCStatusView.Size = new System.Drawing.Size(470, 225);
            this.mModuleCStatusView.TabIndex = 2;
            // 
            // mModuleBStatusView
            // 
            this.mModuleBStatusView.IsVisible = true;
            this.mModuleBStatusView.Location = new System.Drawing.Point(471, 145);
            this.mModuleBStatusView.Name = "mModuleBStatusView";
            this.mModuleBStatusView.Size = new System.Drawing.Size(472, 224);
            this.mModuleBStatusView.TabIndex = 1;
            // 
            // mModuleAStatusView
            // 
            this.mModuleAStatusView.IsVisible = true;
            this.mModuleAStatusView.Location = new System.Drawing.Point(3, 145);
            this.mModuleAStatusView.Name = "mModuleAStatusView";
            this.mModuleAStatusView.Size = new System.Drawing.Size(470, 224);
            this.mModuleAStatusView.TabIndex = 0;
            // 
            // StatusView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mInstrumentStatus);
            this.Controls.Add(this.mModuleDStatusView);
            this.Controls.Add(this.mModuleCStatusView);
            this.Controls.Add(this.mModuleBStatusView);
            this.Controls.Add(this.mModuleAStatusView);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "StatusView";
            this.Size = new System.Drawing.Size(946, 594);
            this.mInstrumentStatus.WorkingArea.ResumeLayout(false);
            this.mInstrumentStatus.WorkingArea.PerformLayout();
            this.mInstrumentStatus.ResumeLayout(false);
            this.mInstrumentStatus.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private ModuleStatusView mModuleAStatusView;
        private ModuleStatusView mModuleBStatusView;
        private ModuleStatusView mModuleCStatusView;
        private ModuleStatusView mModuleDStatusView;
        private Persistent.Drivers.Views.ComponentStatusIconGroupBoxView mInstrumentStatus;
        private Persistent.Drivers.Views.SetPointActualView mRuntimeView;
        private Persistent.Drivers.Views.SetPointActualView mInletTemperatureView;
        private Persistent.Drivers.Views.LabelView mStatusView;
        private Persistent.Drivers.Views.LabelView mCommunicationStateView;
    }
}
