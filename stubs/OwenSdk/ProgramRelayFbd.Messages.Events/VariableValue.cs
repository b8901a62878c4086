// Stand-in for the host's program messages: a variable's value in the simulator.
using System;

namespace ProgramRelayFbd.Messages.Events
{
    public sealed class VariableValue
    {
        public VariableValue(Guid variableUniqueId, object value)
        {
            VariableUniqueId = variableUniqueId;
            Value = value;
        }

        public Guid VariableUniqueId { get; }

        public object Value { get; }
    }
}
