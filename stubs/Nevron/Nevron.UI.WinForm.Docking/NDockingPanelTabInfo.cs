// Stand-in for Nevron's TabInfo of a docking panel.
using System.Drawing;

namespace Nevron.UI.WinForm.Docking
{
    public class NDockingPanelTabInfo
    {
        public Size AutoHideSize { get; set; }
    }
}
