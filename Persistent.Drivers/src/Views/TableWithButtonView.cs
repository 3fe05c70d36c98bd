/*
 * Composite control that places a button strip docked to one edge beside a table view that fills
 * the rest, and exposes one surface for both. Most properties forward to the table. Display name,
 * read-only state, description, enabled state and visibility go to both children, and the last two
 * also to this control itself. The strip's thickness is kept in one field and reapplied whenever
 * its docking side changes.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using System.Drawing;

namespace Persistent.Drivers.Views
{
    [ToolboxBitmap(typeof(DataGridView))]
    public partial class TableWithButtonView : UserControl, ITableWithButtonView
    {
        /// <summary>
        /// Strip thickness in pixels; 24 matches the designed strip height.
        /// </summary>
        private Int32 mButonsWidth = 24;

        public TableWithButtonView()
        {
            InitializeComponent();
        }

        public DataGridViewAutoSizeColumnsMode AutoSizeColumnsMode 
        {
            get
            {
                return mTableView.AutoSizeColumnsMode;
            }
            set
            {
                mTableView.AutoSizeColumnsMode = value;
            }
        }

        /// <summary>
        /// Returns the table's own collection, so designer-serialised or added entries go straight
        /// to the table.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Collection<ColumnLayout> ColumnsLayout 
        {
            get
            {
                return mTableView.ColumnsLayout;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Collection<Color> ColumnsColor 
        {
            get
            {
                return mTableView.ColumnsColor;
            }
        }

        public DataGridViewAutoSizeRowsMode AutoSizeRowsMode 
        {
            get
            {
                return mTableView.AutoSizeRowsMode;
            }
            set
            {
                mTableView.AutoSizeRowsMode = value;
            }
        }
        
        public Color BackgroundColor 
        {
            get
            {
                return mTableView.BackgroundColor;
            }
            set
            {
                mTableView.BackgroundColor = value;
                // The control's own background is matched so any area the children don't cover
                // shows the same color.
                this.BackColor = value;
            }
        }

       public BorderStyle TableBorderStyle 
       {
           get
           {
               return mTableView.BorderStyle;
           }
           set
           {
               mTableView.BorderStyle = value;
           }
       }    


       public DockPosition ButtonsPosition
       {
           get
           {
               // Fill and None docking have no DockPosition, so they read back as Top.
               switch (mTableButtonView.Dock)
               {
                   case DockStyle.Top: return DockPosition.Top;
                   case DockStyle.Bottom: return DockPosition.Bottom;
                   case DockStyle.Left: return DockPosition.Left;
                   case DockStyle.Right: return DockPosition.Right;
                   default: return DockPosition.Top;
               }
           }
           set
           {
               switch (value)
               {
                   case DockPosition.Top: mTableButtonView.Dock = DockStyle.Top; break;
                   case DockPosition.Bottom: mTableButtonView.Dock = DockStyle.Bottom; break;
                   case DockPosition.Left: mTableButtonView.Dock = DockStyle.Left; break;
                   case DockPosition.Right: mTableButtonView.Dock = DockStyle.Right; break;
                   default: mTableButtonView.Dock = DockStyle.Top;break;

               }
               // Reapplies the thickness because a docked control keeps only its size across the
               // docked edge: Height for Top or Bottom, Width for Left or Right.
               ButtonsWidth = mButonsWidth;
           }
       }

       public Int32 ButtonsWidth
       {
           get
           {
               return mButonsWidth;
           }
           set
           {
               mButonsWidth = value;
               // Both dimensions get the value so it serves as the thickness whichever side the
               // strip is docked to, while docking stretches the other dimension. E.g. 24 docked
               // Left gives a strip 24 wide and as tall as the control.
               mTableButtonView.Height = value;
               mTableButtonView.Width = value;
           }
       }

       public ITableButtonView TableButtonView { get { return mTableButtonView; } }

       public ITableView TableView { get { return mTableView; } }

       public string DisplayName
       {
           get
           {
               return mTableView.DisplayName;
           }
           set
           {
               mTableView.DisplayName = value;
               mTableButtonView.DisplayName = value;
           }
       }

       public bool IsValid(out string message)
       {
           // Validity is the table's alone; the button strip is not consulted.
           return this.TableView.IsValid(out message);
       }

       // Set or get ReadOnlyState
       public bool ReadOnlyState
       {
           get
           {
               return mTableView.ReadOnlyState;
           }
           set
           {
               mTableView.ReadOnlyState = value;
               mTableButtonView.ReadOnlyState = value;
           }
       }

       // Set Description
       public void SetDescription(string description)
       {
           mTableView.SetDescription(description);
           mTableButtonView.SetDescription(description);
       }

       // Set Enabled State
       public void SetEnabled(Boolean enabled)
       {
           mTableView.SetEnabled(enabled);
           mTableButtonView.SetEnabled(enabled);
           // Setting this control too keeps its own Enabled state in step with the children.
           this.Enabled = enabled;
       }

       // Set Visibility State
       public void SetVisibility(bool visibility)
       {
           mTableView.SetVisibility(visibility);
           mTableButtonView.SetVisibility(visibility);
           this.Visible = visibility;
       }

       protected override void Dispose(bool disposing)
       {
           // components holds designer-created components; it is disposed only on explicit
           // disposal.
           if (disposing && (components != null))
           {
               components.Dispose();
           }
           base.Dispose(disposing);
       }    

    }
}
