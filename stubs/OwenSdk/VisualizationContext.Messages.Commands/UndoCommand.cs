// Stand-in for the host's visualization-context messages: undo in a screen editor.
using CommandProcessor;
using System;

namespace VisualizationContext.Messages.Commands
{
    public sealed class UndoCommand : Command
    {
        public UndoCommand(Guid documentUId)
        {
            DocumentUId = documentUId;
        }

        public Guid DocumentUId { get; }
    }
}
