// Stand-in for Nevron's command (a menu or toolbar item).
namespace Nevron.UI.WinForm.Controls
{
    public class NCommand
    {
    }
}
