using System;
using ElreVio.GraphicInterfaces;

namespace ElreVio.LibraryGraphDisplay.ExternalVariables
{
    /// <summary>
    /// A variable of the user program, as the host described it.
    /// </summary>
    public sealed class ExternalVariable : IVariable
    {
        public ExternalVariable(Guid id, string name, bool isEmpty, VariableType type)
        {
            Id = id;
            Name = name;
            IsEmpty = isEmpty;
            Type = type;
        }

        public Guid Id { get; }

        public string Name { get; set; }

        public bool IsEmpty { get; }

        public VariableType Type { get; }

        public bool IsReadWrite => true;

        public override string ToString() => Name;
    }
}
