// Stand-in for Nevron's command (a menu or toolbar item): its properties and its click, which the menu or
// toolbar that shows it raises through PerformClick.
namespace Nevron.UI.WinForm.Controls
{
    public class NCommand
    {
        public NCommand()
            : this(new NCommandProperties())
        {
        }

        public NCommand(NCommandProperties properties)
        {
            Properties = properties;
        }

        public NCommandProperties Properties { get; }

        public event CommandEventHandler Click;

        public void PerformClick() => Click?.Invoke(this, new CommandEventArgs(this));
    }
}
