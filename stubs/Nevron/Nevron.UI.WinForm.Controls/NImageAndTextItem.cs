// Stand-in for Nevron's item of an image and a text (a label's item): the image shown.
using System.Drawing;

namespace Nevron.UI.WinForm.Controls
{
    public class NImageAndTextItem
    {
        public virtual Image Image { get; set; }
    }
}
