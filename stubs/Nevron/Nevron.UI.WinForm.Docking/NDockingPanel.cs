// Stand-in for Nevron's docking panel: a Windows Forms panel docked by the host.
namespace Nevron.UI.WinForm.Docking
{
    public class NDockingPanel : System.Windows.Forms.Panel
    {
    }
}
