/*
 * Forms designer support for ExpandGroupBoxView: it makes the inner panel a design surface, so
 * controls can be dropped into the collapsible area.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Persistent.Drivers.Views
{
    public class ExpandGroupBoxDesigner : ParentControlDesigner
    {
        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            if (this.Control is ExpandGroupBoxView)
            {
                // The name matches the WorkingArea property, through which the panel's children
                // are serialized.
                this.EnableDesignMode(((ExpandGroupBoxView)this.Control).WorkingArea, "WorkingArea");
            }
        }

        /// <summary>
        /// Any non-null control may be placed inside.
        /// </summary>
        public override bool CanParent(System.Windows.Forms.Control control)
        {
            return (control != null);
        }

        public override bool CanParent(System.Windows.Forms.Design.ControlDesigner controlDesigner)
        {
            if (controlDesigner != null && controlDesigner.Control != null)
            {
                return true;
            }
            return false;
        }
    }
}
