// Stand-in for the host's visualization-context messages: a node was removed from the tree.
using System;
using CommandProcessor;

namespace VisualizationContext.Messages.Events
{
    public sealed class TreeNodeRemoved : Event
    {
        private TreeNodeRemoved(Guid removingTreeNodeUniqueId, Guid parentUniqueId)
        {
            RemovingTreeNodeUniqueId = removingTreeNodeUniqueId;
            ParentUniqueId = parentUniqueId;
        }

        public static TreeNodeRemoved FromParent(Guid removingTreeNodeUniqueId, Guid parentUniqueId)
            => new TreeNodeRemoved(removingTreeNodeUniqueId, parentUniqueId);

        public Guid RemovingTreeNodeUniqueId { get; }

        public Guid ParentUniqueId { get; }
    }
}
