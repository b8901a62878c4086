// Stand-in for Nevron's message images: the system's own icons.
using System.Drawing;

namespace Nevron.UI.WinForm
{
    public static class NSystemImages
    {
        public static Image Exclamation { get; } = SystemIcons.Exclamation.ToBitmap();
    }
}
