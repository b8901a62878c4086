// Stand-in for Nevron's drag-and-drop modes of a tree.
namespace Nevron.UI.WinForm.Controls
{
    public enum ItemDragDropMode
    {
        None,
        Move
    }
}
