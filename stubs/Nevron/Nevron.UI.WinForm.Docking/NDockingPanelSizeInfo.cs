// Stand-in for Nevron's SizeInfo of a docking panel.
using System.Drawing;

namespace Nevron.UI.WinForm.Docking
{
    public class NDockingPanelSizeInfo
    {
        public Size PrefferedSize { get; set; }
    }
}
