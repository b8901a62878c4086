/*
 * Supplies a visual theme as WPF colors and integer sizes for screens and controls, with separate
 * colors for normal, selected, read-only, active and edit states, plus a title and a numeric id.
 */
using System.Windows.Media;

namespace ElreVio.GraphicInterfaces
{
   public interface ITheme
   {
        Color ScreenBackgroundColor { get; }
        Color ControlBackgroundColor { get; }
        Color ControlBorderColor { get; }
        Color ControlSelectedBorderColor { get; }
        Color ControlBackgroundReadonlyColor { get; }
        Color ControlBorderReadonlyColor { get; }
        Color ControlActiveColor { get; }

        /// <summary>
        /// Item colors come in plain, read-only and edit variants, apart from the control's own
        /// background.
        /// </summary>
        Color ControlItemBackgroundColor { get; }
        Color ControlItemReadonlyBackgroundColor { get; }
        Color ControlItemEditBackgroundColor { get; }

        Color ForegroundColor { get; }
        Color ControlForegroundReadonlyColor { get; }
        Color ControlForegroundColor { get; }
        Color ControlEditForegroundColor { get; }

        /// <summary>
        /// These sizes are plain integers; the interface sets no unit or range.
        /// </summary>
        int DefaultFontSize { get; }
        int Padding { get; }
        int ControlBorderWidth { get; }
        int ControlSelectedBorderWidth { get; }

        string Title { get; }
        int Id { get; }
    }
}
