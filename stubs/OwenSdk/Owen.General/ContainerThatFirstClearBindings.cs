// Stand-in for the vendor library Owen.General: a component container that clears the data bindings of
// its control and the control's children before it disposes its components.
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Owen.General
{
    public class ContainerThatFirstClearBindings : Container
    {
        private readonly Control _control;

        public ContainerThatFirstClearBindings(Control control)
        {
            _control = control;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ClearBindings(_control);
            }
            base.Dispose(disposing);
        }

        private static void ClearBindings(Control control)
        {
            control.DataBindings.Clear();
            foreach (var child in control.Controls.Cast<Control>())
            {
                ClearBindings(child);
            }
        }
    }
}
