// Stand-in for the host's visualization-context messages: paste onto the selected nodes.
using CommandProcessor;
using System;
using System.Collections.Generic;

namespace VisualizationContext.Messages.Commands
{
    public sealed class PasteFromClipboardCommand : Command
    {
        public PasteFromClipboardCommand(IEnumerable<Guid> selectedNodeUniqueIds)
        {
            SelectedNodeUniqueIds = selectedNodeUniqueIds;
        }

        public IEnumerable<Guid> SelectedNodeUniqueIds { get; }
    }
}
