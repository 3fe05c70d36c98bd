namespace Persistent.Drivers.Views
{
    partial class TableWithButtonView
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.mTableView = new Persistent.Drivers.Views.TableView();
            this.mTableButtonView = new Persistent.Drivers.Views.TableButtonView();
            this.SuspendLayout();
            // 
            // mTableView
            // 
            this.mTableView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.mTableView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.None;
            this.mTableView.BackColor = System.Drawing.SystemColors.Window;
            this.mTableView.BackgroundColor = System.Drawing.SystemColors.Window;
            this.mTableView.DisplayName = null;
            this.mTableView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mTableView.IndexColumnVisibility = true;
            this.mTableView.Location = new System.Drawing.Point(0, 24);
            this.mTableView.Name = "mTableView";
            this.mTableView.ReadOnlyState = false;
            this.mTableView.Size = new System.Drawing.Size(420, 317);
            this.mTableView.TabIndex = 1;
            this.mTableView.TableBorderStyle = System.Windows.Forms.BorderStyle.None;
            // 
            // mTableButtonView
            // 
            this.mTableButtonView.DisplayName = null;
            this.mTableButtonView.Dock = System.Windows.Forms.DockStyle.Top;
            this.mTableButtonView.Location = new System.Drawing.Point(0, 0);
            this.mTableButtonView.Name = "mTableButtonView";
            this.mTableButtonView.ReadOnlyState = false;
            this.mTableButtonView.Size = new System.Drawing.Size(420, 24);
            this.mTableButtonView.TabIndex = 0;
            // 
            // TableWithButtonView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.mTableView);
            this.Controls.Add(this.mTableButtonView);
            this.Name = "TableWithButtonView";
            this.Size = new System.Drawing.Size(420, 341);
            this.ResumeLayout(false);
        }

        #endregion

        private TableButtonView mTableButtonView;
        private TableView mTableView;
    }
}
