using System;

namespace ElreVio.LibraryGraphDisplay.Editors
{
    /// <summary>
    /// The host's side of the screen editors: it shows their views and the selection, zoom and names in them.
    /// </summary>
    public interface IEditorHost : IDropAdapter
    {
        void OpenEditor(object editor, double scaleValue, Guid treeNode, Guid screen);

        void ElementSelected(Guid id, string title, object element, Guid editor);

        void UpdateZoomValue(double scale, Guid screen);

        void PathToPropertyChanged(Guid property, string newPath);
    }
}
