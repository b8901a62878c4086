// Stand-in for the IDE SDK's message images: the system's own icons.
using System.Drawing;

namespace Owen.ExternalInterfaces
{
    public static class OwenSystemImages
    {
        public static Image Information { get; } = SystemIcons.Information.ToBitmap();

        public static Image Exclamation { get; } = SystemIcons.Exclamation.ToBitmap();

        public static Image Error { get; } = SystemIcons.Error.ToBitmap();
    }
}
