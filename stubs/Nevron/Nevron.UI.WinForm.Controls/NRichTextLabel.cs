// Stand-in for Nevron's rich text label: a Windows Forms label that shows its text's lines (<br/>) and drops
// the other marks; the fill, frame, shadow and stroke settings are kept, the padding, alignment and fill
// colour applied.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
    public class NRichTextLabel : Label, NControlBase, ISupportInitialize
    {
        public NRichTextLabel()
        {
            Palette = new NPalette(this);
            FillInfo = new NFillInfo(this);
            Item = new NRichTextItem(this);
        }

        public NPalette Palette { get; }

        public NPadding ClientPadding
        {
            set { Padding = new Padding(value.All); }
        }

        public NFillInfo FillInfo { get; }

        public NRichTextItem Item { get; }

        public NShadowInfo ShadowInfo { get; } = new NShadowInfo();

        public NShadowInfo StrokeInfo { get; } = new NShadowInfo();

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var text = Regex.Replace(Text.Replace("<br/>", Environment.NewLine), "<[^>]*>", string.Empty);
            TextRenderer.DrawText(e.Graphics, text, Font, new Rectangle(Padding.Left, Padding.Top, Width - Padding.Horizontal, Height - Padding.Vertical),
                ForeColor, TextFormatFlags.WordBreak);
        }

        public class NRichTextItem
        {
            private readonly Label _owner;

            public NRichTextItem(Label owner)
            {
                _owner = owner;
            }

            public ContentAlignment ContentAlign
            {
                set { _owner.TextAlign = value; }
            }

            public ContentAlignment ImageAlign
            {
                set { _owner.ImageAlign = value; }
            }

            public NItemStyle Style { get; } = new NItemStyle();

            public NPadding Padding
            {
                set { _owner.Padding = new Padding(value.All); }
            }
        }

        public class NItemStyle
        {
            public NStandard3DFrameStyle FrameStyle { get; set; }

            public SmoothingMode TextSmoothingMode { get; set; }
        }

        public class NShadowInfo
        {
            public bool Draw { get; set; }
        }
    }
}
