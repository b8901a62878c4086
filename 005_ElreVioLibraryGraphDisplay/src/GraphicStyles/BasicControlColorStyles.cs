using System.Windows.Media;

namespace ElreVio.LibraryGraphDisplay.GraphicStyles
{
    /// <summary>
    /// The colours an indication or a bar can light in.
    /// </summary>
    public enum BasicControlColorStyles
    {
        Green,
        Red,
        Yellow,
        Blue,
    }

    public static class BasicControlColorStylesExtensions
    {
        public static Color ToColor(this BasicControlColorStyles style) => style switch
        {
            BasicControlColorStyles.Red => Colors.Red,
            BasicControlColorStyles.Yellow => Colors.Yellow,
            BasicControlColorStyles.Blue => Colors.Blue,
            _ => Colors.LimeGreen,
        };
    }
}
