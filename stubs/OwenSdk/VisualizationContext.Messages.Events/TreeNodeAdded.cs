// Stand-in for the host's visualization-context messages: a node was added to the tree.
using CommandProcessor;
using System;
using VisualizationContext.Messages;

namespace VisualizationContext.Messages.Events
{
    public sealed class TreeNodeAdded : Event
    {
        public TreeNodeAdded(NodeDescription addingNode, Guid parentUniqueId)
        {
            AddingNode = addingNode;
            ParentUniqueId = parentUniqueId;
        }

        public NodeDescription AddingNode { get; }

        public Guid ParentUniqueId { get; }
    }
}
