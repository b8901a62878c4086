// Stand-in for a Nevron skin's palette: the system colours.
using System.Drawing;

namespace Nevron.UI.WinForm.Controls
{
    public sealed class NSkinPalette
    {
        public Color Control => SystemColors.Control;
    }
}
