// Stand-in for the host's program messages: variables' values changed in the simulator.
using CommandProcessor;
using System.Collections.Generic;

namespace ProgramRelayFbd.Messages.Events
{
    public sealed class VariableValueChangedEvent : Event
    {
        public VariableValueChangedEvent(IEnumerable<VariableValue> values)
        {
            Values = values;
        }

        public IEnumerable<VariableValue> Values { get; }
    }
}
