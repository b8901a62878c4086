// Stand-in for the host's visualization-context messages: ask the element library of an editor.
using CommandProcessor;
using System;

namespace VisualizationContext.Messages.Commands
{
    public sealed class GetLibraryComponentsCommand : Command
    {
        public GetLibraryComponentsCommand(Guid documentUniqueId)
        {
            DocumentUniqueId = documentUniqueId;
        }

        public Guid DocumentUniqueId { get; }
    }
}
