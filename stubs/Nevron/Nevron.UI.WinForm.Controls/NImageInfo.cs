// Stand-in for Nevron's image settings of a command.
using System.Drawing;

namespace Nevron.UI.WinForm.Controls
{
    public class NImageInfo
    {
        public Image Image { get; set; }
    }
}
