// Stand-in for Nevron's UI manager: the palette all controls share.
namespace Nevron.UI.WinForm.Controls
{
    public static class NUIManager
    {
    }
}
