// Stand-in for Nevron's tooltip settings: the text is shown as the control's tooltip.
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NTooltipInfo
    {
        private readonly Control _owner;
        private ToolTip _toolTip;
        private string _contentText;

        public NTooltipInfo(Control owner)
        {
            _owner = owner;
        }

        public string ContentText
        {
            get { return _contentText; }
            set
            {
                _contentText = value;
                (_toolTip ?? (_toolTip = new ToolTip())).SetToolTip(_owner, value);
            }
        }
    }
}
