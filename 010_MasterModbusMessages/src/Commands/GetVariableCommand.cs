using System;
using CommandProcessor;

namespace MasterModbus.Messages.Commands
{
    /// <summary>
    /// Asks the host for a variable of the project by its id; the host answers VariableResult.
    /// </summary>
    public sealed class GetVariableCommand : Command
    {
        public Guid VariableUniqueId { get; }

        public GetVariableCommand(Guid variableUniqueId)
        {
            VariableUniqueId = variableUniqueId;
        }
    }
}
