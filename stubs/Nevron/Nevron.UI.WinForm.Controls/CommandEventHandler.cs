// Stand-in for Nevron's handler of a command's click.
namespace Nevron.UI.WinForm.Controls
{
    public delegate void CommandEventHandler(object sender, CommandEventArgs e);
}
