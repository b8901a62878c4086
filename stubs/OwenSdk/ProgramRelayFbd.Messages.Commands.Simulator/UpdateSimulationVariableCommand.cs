// Stand-in for the host's program messages: set a variable's value in the simulator.
using CommandProcessor;
using System;

namespace ProgramRelayFbd.Messages.Commands.Simulator
{
    public sealed class UpdateSimulationVariableCommand : Command
    {
        public UpdateSimulationVariableCommand(Guid variableUniqueId, string value)
        {
            VariableUniqueId = variableUniqueId;
            Value = value;
        }

        public Guid VariableUniqueId { get; }

        public string Value { get; }
    }
}
