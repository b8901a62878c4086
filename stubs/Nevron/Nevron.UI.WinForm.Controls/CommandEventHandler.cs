// Stand-in for Nevron's command click handler.
namespace Nevron.UI.WinForm.Controls
{
    public delegate void CommandEventHandler(object sender, CommandEventArgs e);
}
