// Stand-in for the host's program messages: the variable the user picked.
using CommandProcessor;
using ProgramRelayFbd.Messages;

namespace ProgramRelayFbd.Messages.CommandResults
{
    public sealed class SelectVariableResult : CommandResult
    {
        public SelectVariableResult(VariableData selectedVariable)
        {
            SelectedVariable = selectedVariable;
        }

        public VariableData SelectedVariable { get; }
    }
}
