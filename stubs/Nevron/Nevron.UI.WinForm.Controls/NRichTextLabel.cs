// Stand-in for Nevron's rich text label: a Windows Forms label with Nevron's item, fill, shadow and stroke settings.
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NRichTextLabel : Label
    {
        public NRichTextLabel()
        {
            Item = new NLabelItem(this);
            FillInfo = new NFillInfo(this);
        }

        public NLabelItem Item { get; }

        public NFillInfo FillInfo { get; }

        public NDrawInfo ShadowInfo { get; } = new NDrawInfo();

        public NDrawInfo StrokeInfo { get; } = new NDrawInfo();
    }
}
