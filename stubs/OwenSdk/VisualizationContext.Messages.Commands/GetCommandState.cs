// Stand-in for the host's visualization-context messages: ask whether a tree command can run on the nodes.
using CommandProcessor;
using System;
using System.Collections.Generic;

namespace VisualizationContext.Messages.Commands
{
    public sealed class GetCommandState : Command
    {
        public GetCommandState(Guid commandUniqueId, IEnumerable<Guid> nodeUniqueIds)
        {
            CommandUniqueId = commandUniqueId;
            NodeUniqueIds = nodeUniqueIds;
        }

        public Guid CommandUniqueId { get; }

        public IEnumerable<Guid> NodeUniqueIds { get; }
    }
}
