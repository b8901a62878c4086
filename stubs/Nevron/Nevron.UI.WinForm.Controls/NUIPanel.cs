// Stand-in for Nevron's panel: a Windows Forms panel with a palette, fill and border settings.
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NUIPanel : Panel, NControlBase
    {
        public NUIPanel()
        {
            Palette = new NPalette(this);
            FillInfo = new NFillInfo(this);
        }

        public NPalette Palette { get; }

        public NFillInfo FillInfo { get; }

        public NBorder Border { get; } = new NBorder();

        public new NScrollBarInfo HScroll => new NScrollBarInfo(HorizontalScroll);
    }
}
