// Stand-in for Nevron's command (a menu or toolbar item): its properties and its click.
namespace Nevron.UI.WinForm.Controls
{
    public class NCommand
    {
        public NCommand(NCommandProperties properties)
        {
            Properties = properties;
        }

        public NCommandProperties Properties { get; }

        public event CommandEventHandler Click;

        internal void OnClick()
        {
            Click?.Invoke(this, new CommandEventArgs(this));
        }
    }
}
