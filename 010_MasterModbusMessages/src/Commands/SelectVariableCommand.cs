using System;
using CommandProcessor;

namespace MasterModbus.Messages.Commands
{
    /// <summary>
    /// Asks the host to let the user pick a variable of the project. The host answers VariableResult
    /// (Guid.Empty when the user clears the choice); any other answer means the user cancelled.
    /// </summary>
    public sealed class SelectVariableCommand : Command
    {
        public VariableType PreferVariableType { get; }

        public Guid CurrentVariableUniqueId { get; }

        public SelectVariableCommand(VariableType preferVariableType, Guid currentVariableUniqueId)
        {
            PreferVariableType = preferVariableType;
            CurrentVariableUniqueId = currentVariableUniqueId;
        }
    }
}
