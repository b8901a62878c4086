// Stand-in for the content of Nevron's rich text label: alignment and padding of the label's text.
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NRichTextItem
    {
        private readonly Label _owner;

        public NRichTextItem(Label owner)
        {
            _owner = owner;
        }

        public ContentAlignment ContentAlign
        {
            get { return _owner.TextAlign; }
            set { _owner.TextAlign = value; }
        }

        public NPadding Padding
        {
            get { return new NPadding(_owner.Padding.All); }
            set { _owner.Padding = new Padding(value.All); }
        }
    }
}
