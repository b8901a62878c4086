// Stand-in for the host's visualization-context messages: a toolbar button was pressed.
using CommandProcessor;
using System;

namespace VisualizationContext.Messages.Commands
{
    public sealed class ExecuteToolbarCommand : Command
    {
        public ExecuteToolbarCommand(Guid commandUniqueId)
        {
            CommandUniqueId = commandUniqueId;
        }

        public Guid CommandUniqueId { get; }
    }
}
