// Stand-in for Nevron's panel: a Windows Forms panel with a fill and a palette.
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NUIPanel : Panel, NControlBase
    {
        public NUIPanel()
        {
            FillInfo = new NFillInfo(this);
            HScroll = new NScrollBarInfo(HorizontalScroll);
            Palette = new NPalette(this);
        }

        public NFillInfo FillInfo { get; }

        public new NScrollBarInfo HScroll { get; }

        public NPalette Palette { get; }
    }
}
