// Stand-in for the host's visualization-context messages: copy the selected nodes.
using CommandProcessor;
using System;
using System.Collections.Generic;

namespace VisualizationContext.Messages.Commands
{
    public sealed class CopyToClipboardCommand : Command
    {
        public CopyToClipboardCommand(IEnumerable<Guid> selectedNodeUniqueIds)
        {
            SelectedNodeUniqueIds = selectedNodeUniqueIds;
        }

        public IEnumerable<Guid> SelectedNodeUniqueIds { get; }
    }
}
