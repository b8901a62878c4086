/*
 * Copies tree nodes or drawing elements and pastes them into a tree, a group node or a drawing
 * selection, with pastes returning tasks. TreeCopyPasteService supports only node copy and pasting
 * into the tree.
 */
using ElreVio.Visualization.Domain;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ElreVio.Visualization.ApplicationLayer
{
    public interface IScreenCopyPasteService
    {
        void Copy(IEnumerable<ITreeNodeDescription> selectedScreens);

        void Copy(IEnumerable<ControlElement> controlElements);

        Task PasteTo(IVisualizationTree visualizationTree);

        Task PasteTo(ITreeNodeDescription groupNode, IVisualizationTree visualizationTree);

        Task PasteTo(ScreenDrawingDocument screenDrawingDocument, Nevron.Diagram.WinForm.NSelection selection);

        bool CanPaste();
    }
}
