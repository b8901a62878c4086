// Stand-in for the image of a Nevron command.
using System.Drawing;

namespace Nevron.UI.WinForm.Controls
{
    public class NImageInfo
    {
        public Image Image { get; set; }
    }
}
