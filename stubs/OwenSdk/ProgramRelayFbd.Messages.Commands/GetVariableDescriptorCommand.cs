// Stand-in for the host's program messages: ask a variable of the user program.
using CommandProcessor;
using System;

namespace ProgramRelayFbd.Messages.Commands
{
    public sealed class GetVariableDescriptorCommand : Command
    {
        public GetVariableDescriptorCommand(Guid variableUniqueId)
        {
            VariableUniqueId = variableUniqueId;
        }

        public Guid VariableUniqueId { get; }
    }
}
