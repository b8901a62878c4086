/*
 * Reads a tree drag-drop event: extracts the dragged node, the target node and the drop index, and
 * tests for copy or reorder drop effects.
 */
using ElreVio.Visualization.Domain;
using Nevron.UI.WinForm.Controls;

namespace ElreVio.Visualization.Presenters
{
    public interface IExtractDropInfoService
    {
        (NTreeNode DragNode, NTreeNode DropNode, int DropIndex) FromDragDropEventArgs(NLightUIItemDragDropEventArgs e);

        bool HasCopyDropEffect(NLightUIItemDragDropEventArgs e);

        bool HasChangeIndexDropEffect(NLightUIItemDragDropEventArgs e);
    }
}
