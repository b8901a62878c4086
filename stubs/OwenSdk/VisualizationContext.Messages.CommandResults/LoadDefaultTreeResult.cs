// Stand-in for the host's visualization-context messages: the new visualization's tree.
using CommandProcessor;
using VisualizationContext.Messages;

namespace VisualizationContext.Messages.CommandResults
{
    public sealed class LoadDefaultTreeResult : CommandResult
    {
        public LoadDefaultTreeResult(TreeDescription treeDescription)
        {
            TreeDescription = treeDescription;
        }

        public TreeDescription TreeDescription { get; }
    }
}
