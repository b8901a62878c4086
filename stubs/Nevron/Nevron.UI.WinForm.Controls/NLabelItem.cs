// Stand-in for the text item of Nevron's rich text label: its alignment and padding are the label's.
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NLabelItem
    {
        private readonly Label _owner;

        public NLabelItem(Label owner)
        {
            _owner = owner;
        }

        public ContentAlignment ContentAlign
        {
            get { return _owner.TextAlign; }
            set { _owner.TextAlign = value; }
        }

        public Nevron.UI.NPadding Padding
        {
            set { _owner.Padding = new Padding(value.All); }
        }
    }
}
