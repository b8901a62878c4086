// Stand-in for the IDE SDK's panel with a command toolbar above its content.
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;

namespace Owen.ExternalInterfaces
{
    public class PanelCommands : Panel
    {
        private Control _content;
        private NToolbar _toolbar;

        public Color BorderColor { get; set; }

        public Control Content
        {
            get { return _content; }
            set { _content = Replace(_content, value, DockStyle.Fill); }
        }

        public NToolbar Toolbar
        {
            get { return _toolbar; }
            set { _toolbar = (NToolbar)Replace(_toolbar, value, DockStyle.Top); }
        }

        private Control Replace(Control old, Control value, DockStyle dock)
        {
            if (old != null)
            {
                Controls.Remove(old);
            }
            if (value != null)
            {
                value.Dock = dock;
                Controls.Add(value);
                // The content fills what the toolbar leaves, so it is docked first.
                _content?.BringToFront();
            }
            return value;
        }
    }
}
