// Stand-in for the host's visualization-context messages: delete the selected nodes.
using CommandProcessor;
using System;
using System.Collections.Generic;

namespace VisualizationContext.Messages.Commands
{
    public sealed class RemoveNodeFromTreeCommand : Command
    {
        public RemoveNodeFromTreeCommand(IEnumerable<Guid> selectedNodeUniqueIds)
        {
            SelectedNodeUniqueIds = selectedNodeUniqueIds;
        }

        public IEnumerable<Guid> SelectedNodeUniqueIds { get; }
    }
}
