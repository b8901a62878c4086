using System;
using CommandProcessor;

namespace MasterModbus.Messages.CommandResults
{
    /// <summary>
    /// The new register layout overlaps the variables listed here.
    /// </summary>
    public sealed class VariablesIntersectedResult : CommandResult
    {
        public string Message { get; }

        public Guid[] VariableUniqueIds { get; }

        public VariablesIntersectedResult(string message, Guid[] variableUniqueIds)
        {
            Message = message;
            VariableUniqueIds = variableUniqueIds;
        }
    }
}
