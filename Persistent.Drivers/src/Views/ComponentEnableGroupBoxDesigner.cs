/*
 * Forms designer support for EnableGroupBox: it turns the inner group box into a design surface,
 * so controls can be dropped into it in the forms designer.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Persistent.Drivers.Views
{
    public class ComponentEnableGroupBoxDesigner : ParentControlDesigner
    {
        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            if (this.Control is EnableGroupBox)
            {
                // The name must match the WorkingArea property, because the children placed here
                // are serialized through that property.
                this.EnableDesignMode(((EnableGroupBox)this.Control).WorkingArea, "WorkingArea");
            }
        }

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
