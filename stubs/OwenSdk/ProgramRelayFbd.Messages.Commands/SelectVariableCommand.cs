// Stand-in for the host's program messages: let the user pick a variable of the given types.
using CommandProcessor;
using ProgramRelayFbd.Messages;
using System;
using System.Collections.Generic;

namespace ProgramRelayFbd.Messages.Commands
{
    public sealed class SelectVariableCommand : Command
    {
        public SelectVariableCommand(IEnumerable<VariableType> variableTypes, Guid currentVariableUniqueId)
        {
            VariableTypes = variableTypes;
            CurrentVariableUniqueId = currentVariableUniqueId;
        }

        public IEnumerable<VariableType> VariableTypes { get; }

        public Guid CurrentVariableUniqueId { get; }
    }
}
