// Stand-in for the host's visualization-context messages: the opened visualization's tree.
using CommandProcessor;
using VisualizationContext.Messages;

namespace VisualizationContext.Messages.CommandResults
{
    public sealed class DeserializeResult : CommandResult
    {
        public DeserializeResult(TreeDescription treeDescription)
        {
            TreeDescription = treeDescription;
        }

        public TreeDescription TreeDescription { get; }
    }
}
