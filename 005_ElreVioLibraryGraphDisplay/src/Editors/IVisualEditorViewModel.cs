using System.Windows.Controls;

namespace ElreVio.LibraryGraphDisplay.Editors
{
    /// <summary>
    /// What Editor needs of a screen editor: the view to show and the zoom it forwards.
    /// </summary>
    public interface IVisualEditorViewModel
    {
        ContentControl View { get; }

        double Scale { get; set; }
    }
}
