// Stand-in for Nevron's dock manager of the host window (handed to a module that adds its commands).
namespace Nevron.UI.WinForm.Docking
{
    public class NDockManager
    {
    }
}
