// Stand-in for Nevron's document tab of the host window: its client control.
namespace Nevron.UI.WinForm.Controls
{
    public class NUIDocument
    {
    }
}
