// Stand-in for the host's visualization-context messages: ask whether a node can move under another.
using CommandProcessor;
using System;

namespace VisualizationContext.Messages.Commands
{
    public sealed class CanMoveTreeNodeCommand : Command
    {
        public CanMoveTreeNodeCommand(Guid movingNodeUniqueId, Guid parentNodeUniqueId, int insertionPosition)
        {
            MovingNodeUniqueId = movingNodeUniqueId;
            ParentNodeUniqueId = parentNodeUniqueId;
            InsertionPosition = insertionPosition;
        }

        public Guid MovingNodeUniqueId { get; }

        public Guid ParentNodeUniqueId { get; }

        public int InsertionPosition { get; }
    }
}
