// Stand-in for the host's program messages: the variable asked.
using CommandProcessor;
using ProgramRelayFbd.Messages;

namespace ProgramRelayFbd.Messages.CommandResults
{
    public sealed class GetVariableDescriptorResult : CommandResult
    {
        public GetVariableDescriptorResult(VariableData variableDescriptor)
        {
            VariableDescriptor = variableDescriptor;
        }

        public VariableData VariableDescriptor { get; }
    }
}
