/*
 * Declares the contract for a visualization module facade: the size that built visualization data
 * will occupy, analysis of a tree into a visual object, loading a default tree, node selection,
 * tree keyboard handling, drag-drop checks and a copy-paste service. Inheritors must implement
 * every member except the post-deserialization hook, which does nothing by default.
 */
using ElreVio.Visualization.ApplicationLayer;
using ElreVio.Visualization.Domain;
using ElreVio.Visualization.Presenters;

using Nevron.UI.WinForm.Controls;

using Owen.General.Interfaces;

using System.Collections.Generic;
using System.Windows.Forms;

namespace ElreVio.Visualization.Infrastructure.Adapters
{
    public abstract class BaseVisualizationModuleFacade
    {
        public abstract int GetVisualizationAllocatedSize(ICollection<byte> visualizationData, ICollection<byte> constantData);
        public abstract IVisualObject AnalizeVisualization(IVisualizationTree tree, IBuilderFacade buildingFacade);

        public abstract IScreenCopyPasteService CopyPasteService { get; }

        public abstract void LoadDefaultTree(IVisualizationTree tree);
        public abstract void SelectTreeNodes(IEnumerable<ITreeNodeDescription> treeNodes, IVisualizationTree visualizationTree);

        internal abstract void HandleTreeViewKeyDown(IVisualizationTree visualizationTree, KeyEventArgs e);

        internal abstract bool CanDropNodeToTree(IVisualizationTreeView treeView, NLightUIItemDragDropEventArgs args);

        public virtual void InitializeAfterDeserialized()
        {
            //No-op, could be overridden in inheritors
        }
    }
}
