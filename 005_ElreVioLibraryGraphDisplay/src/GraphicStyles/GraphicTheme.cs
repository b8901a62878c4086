using System.Windows.Media;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.Properties;

namespace ElreVio.LibraryGraphDisplay.GraphicStyles
{
    /// <summary>
    /// A theme of the graphic display: a light and a dark one.
    /// </summary>
    internal sealed class GraphicTheme : ITheme
    {
        /// <summary>
        /// Ids 1 and 2; the titles come from Resources.
        /// </summary>
        public static readonly ITheme[] All =
        {
            new GraphicTheme(1, Resources.ThemeLight, Colors.White, Colors.Black, Colors.LightGray, Colors.Gainsboro, Colors.DimGray, Colors.DodgerBlue),
            new GraphicTheme(2, Resources.ThemeDark, Colors.Black, Colors.White, Colors.DimGray, Colors.DarkSlateGray, Colors.Gray, Colors.Orange),
        };

        /// <summary>
        /// Fourteen colours come from six arguments, grouped by the chained assignments below.
        /// </summary>
        private GraphicTheme(int id, string title, Color background, Color foreground, Color control, Color readOnly, Color border, Color active)
        {
            Id = id;
            Title = title;
            ScreenBackgroundColor = background;
            // Text on the screen, in controls and in the edit field is always one colour.
            ForegroundColor = ControlForegroundColor = ControlEditForegroundColor = foreground;
            ControlBackgroundColor = ControlItemBackgroundColor = control;
            ControlBackgroundReadonlyColor = ControlItemReadonlyBackgroundColor = readOnly;
            // border also colours read-only text and read-only borders, so these three always
            // match.
            ControlForegroundReadonlyColor = ControlBorderReadonlyColor = border;
            ControlBorderColor = border;
            // active also colours the selected border and the item being edited.
            ControlSelectedBorderColor = ControlActiveColor = ControlItemEditBackgroundColor = active;
        }

        public Color ScreenBackgroundColor { get; }
        public Color ControlBackgroundColor { get; }
        public Color ControlBorderColor { get; }
        public Color ControlSelectedBorderColor { get; }
        public Color ControlBackgroundReadonlyColor { get; }
        public Color ControlBorderReadonlyColor { get; }
        public Color ControlActiveColor { get; }
        public Color ControlItemBackgroundColor { get; }
        public Color ControlItemReadonlyBackgroundColor { get; }
        public Color ControlItemEditBackgroundColor { get; }
        public Color ForegroundColor { get; }
        public Color ControlForegroundReadonlyColor { get; }
        public Color ControlForegroundColor { get; }
        public Color ControlEditForegroundColor { get; }
        /// <summary>
        /// These four sizes are the same for both themes.
        /// </summary>
        public int DefaultFontSize => 12;
        public int Padding => 1;
        public int ControlBorderWidth => 1;
        public int ControlSelectedBorderWidth => 2;
        public string Title { get; }
        public int Id { get; }

        public override string ToString() => Title;
    }
}
