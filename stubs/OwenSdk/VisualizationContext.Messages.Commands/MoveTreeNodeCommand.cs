// Stand-in for the host's visualization-context messages: move a node under another, at a position.
using CommandProcessor;
using System;

namespace VisualizationContext.Messages.Commands
{
    public sealed class MoveTreeNodeCommand : Command
    {
        public MoveTreeNodeCommand(Guid movingNodeUniqueId, Guid parentNodeUniqueId, int insertionPosition)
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
