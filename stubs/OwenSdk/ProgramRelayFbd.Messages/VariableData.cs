// Stand-in for the host's program messages: a variable of the user program as the host describes it.
using System;

namespace ProgramRelayFbd.Messages
{
    public sealed class VariableData
    {
        public VariableData(Guid uniqueId, string nameVariable, bool isEmpty, VariableType type)
        {
            UniqueId = uniqueId;
            NameVariable = nameVariable;
            IsEmpty = isEmpty;
            Type = type;
        }

        public Guid UniqueId { get; }

        public string NameVariable { get; }

        public bool IsEmpty { get; }

        public VariableType Type { get; }
    }
}
