// Stand-in for the host's visualization-context messages: whether a node can move there.
using CommandProcessor;

namespace VisualizationContext.Messages.CommandResults
{
    public sealed class CanMoveTreeNodeResult : CommandResult
    {
        public CanMoveTreeNodeResult(bool isPermitted)
        {
            IsPermitted = isPermitted;
        }

        public bool IsPermitted { get; }
    }
}
