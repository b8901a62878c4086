// Stand-in for the vendor library Owen.General: a components container for a control that, when
// disposed, first clears the data bindings of the control and its children, then disposes its components.
using System.ComponentModel;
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
            foreach (Control child in control.Controls)
            {
                ClearBindings(child);
            }
        }
    }
}
