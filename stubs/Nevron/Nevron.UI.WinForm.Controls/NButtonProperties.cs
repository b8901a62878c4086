// Stand-in for the button settings of Nevron's check box: border offset and a tooltip shown over the box.
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public class NButtonProperties
    {
        public NButtonProperties(Control owner)
        {
            TooltipInfo = new NTooltipInfo(owner);
        }

        public int BorderOffset { get; set; }

        public NTooltipInfo TooltipInfo { get; }
    }
}
