// Stand-in for Nevron's rich text label: a Windows Forms label (the markup is shown as plain text).
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NRichTextLabel : Label
    {
        public NRichTextLabel()
        {
            Item = new NRichTextItem(this);
            FillInfo = new NFillInfo(this);
        }

        public NShadowInfo ShadowInfo { get; } = new NShadowInfo();

        public NRichTextItem Item { get; }

        public NFillInfo FillInfo { get; }

        public NStrokeInfo StrokeInfo { get; } = new NStrokeInfo();
    }
}
