// Stand-in for the host's visualization-context messages: run a tree command on the nodes.
using CommandProcessor;
using System;
using System.Collections.Generic;

namespace VisualizationContext.Messages.Commands
{
    public sealed class ExecuteNodeCommand : Command
    {
        public ExecuteNodeCommand(Guid commandUniqueId, IEnumerable<Guid> treeNodeUniqueIds)
        {
            CommandUniqueId = commandUniqueId;
            TreeNodeUniqueIds = treeNodeUniqueIds;
        }

        public Guid CommandUniqueId { get; }

        public IEnumerable<Guid> TreeNodeUniqueIds { get; }
    }
}
