/*
 * Handles a drop event raised on the visualization tree.
 */
using Nevron.UI.WinForm.Controls;

namespace ElreVio.Visualization.Presenters
{
    public interface IVisualizationTreePresenter
    {
        void OnDragDrop(NLightUIItemDragDropEventArgs e);
    }
}
