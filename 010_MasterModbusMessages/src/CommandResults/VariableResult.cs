using System;
using CommandProcessor;

namespace MasterModbus.Messages.CommandResults
{
    /// <summary>
    /// A variable of the project, by id and name.
    /// </summary>
    public sealed class VariableResult : CommandResult
    {
        public Guid VariableUniqueId { get; }

        public string Name { get; }

        public VariableResult(Guid variableUniqueId, string name)
        {
            VariableUniqueId = variableUniqueId;
            Name = name;
        }
    }
}
