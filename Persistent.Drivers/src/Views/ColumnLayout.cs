/*
 * Holds the per-column sizing settings of a grid column: auto-size mode, minimum and current width
 * and fill weight. They start at no auto-size mode, minimum 5, width 100 and weight 100.
 */
using System;
using System.Windows.Forms;

namespace Persistent.Drivers.Views
{
    public class ColumnLayout
    {
        public ColumnLayout()
        {
            AutoSizeColumnMode = DataGridViewAutoSizeColumnMode.NotSet;
            MinimumWidth = 5;
            Width = 100;
            FillWeight = 100.0f;
        }

        public DataGridViewAutoSizeColumnMode AutoSizeColumnMode { get; set; }
        public Int32 MinimumWidth { get; set; }
        public Int32 Width { get; set; }
        public float FillWeight { get; set; }
    }
}
