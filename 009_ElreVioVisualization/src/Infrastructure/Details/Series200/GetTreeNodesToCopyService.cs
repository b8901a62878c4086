/*
 * Decides which tree nodes a copy operation takes from the selection in a VisualizationTreeView.
 */
using System.Collections.Generic;
using System.Linq;
using ElreVio.Visualization.Domain;
using ElreVio.Visualization.Presenters;
using ElreVio.Visualization.Views;

namespace ElreVio.Visualization.Infrastructure.Details.Series200
{
    internal sealed class GetTreeNodesToCopyService
    {
        private readonly VisualizationTreeView _treeView;

        public GetTreeNodesToCopyService(VisualizationTreeView treeView)
        {
            _treeView = treeView;
        }

        internal IEnumerable<ITreeNodeDescription> GetSelectedTreeNodes()
        {
            var source = _treeView.SelectedNodes;

            // When exactly one node is selected and its Tag is a LoopViewModel, the loop's
            // children are returned instead of the loop itself. Cast throws if a child is not an
            // ITreeNodeDescription.
            if (source.Count() == 1 && source.Select(n => n.Tag)
                                             .Single() is LoopViewModel childs)
            {
                return childs.Children.Cast<ITreeNodeDescription>();
            }

            // Nodes whose Tag is not an ITreeNodeDescription are dropped, and the sequence stays
            // lazy.
            var selectedTreeNodes = _treeView.SelectedNodes.Select(n => n.Tag)
                                             .OfType<ITreeNodeDescription>();

            var firstGroup = selectedTreeNodes.FirstOrDefault()
                                              ?.Parent;

            // Returns the selection only when every node has the same non-null parent as the first
            // one. With mixed parents, or when the first node has a null parent, the result is
            // empty. An empty selection also gives an empty result.
            return selectedTreeNodes.All(s => s.Parent?.Equals(firstGroup) ?? false) ? selectedTreeNodes : Enumerable.Empty<ITreeNodeDescription>();
        }
    }
}
