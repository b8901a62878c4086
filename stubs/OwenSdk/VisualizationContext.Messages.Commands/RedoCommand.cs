// Stand-in for the host's visualization-context messages: redo in a screen editor.
using CommandProcessor;
using System;

namespace VisualizationContext.Messages.Commands
{
    public sealed class RedoCommand : Command
    {
        public RedoCommand(Guid documentUId)
        {
            DocumentUId = documentUId;
        }

        public Guid DocumentUId { get; }
    }
}
