// Stand-in for Nevron's docking panel: a Windows Forms panel with a caption that the host docks; closing it
// hides it.
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Docking
{
    public class NDockingPanel : Panel
    {
        public NDockingPanelTabInfo TabInfo { get; } = new NDockingPanelTabInfo();

        public NDockingPanelSizeInfo SizeInfo { get; } = new NDockingPanelSizeInfo();

        public NDockingPanelPermissions Permissions { get; } = new NDockingPanelPermissions();

        public void Close() => Visible = false;
    }
}
