using System.Windows.Controls;
using ElreVio.LibraryGraphDisplay.Views;

namespace ElreVio.LibraryGraphDisplay.Editors.Graphic.Controls
{
    /// <summary>
    /// The view of a control on the screen editor: one view whose templates draw each kind of control
    /// (chosen by its view model's type).
    /// </summary>
    public static class ViewFactory
    {
        public static UserControl CreateView(VisualControlModel model) => new ControlView();
    }
}
