// Stand-in for Nevron's dock manager of the host window.
namespace Nevron.UI.WinForm.Docking
{
    public class NDockManager
    {
    }
}
