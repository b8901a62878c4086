// Stand-in for Nevron's border settings of a panel.
using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
    public class NBorder
    {
        public BorderStyle3D Style { get; set; }
    }
}
