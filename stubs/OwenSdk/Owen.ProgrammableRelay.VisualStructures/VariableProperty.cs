// Stand-in for the IDE SDK's compiled property bound to a program variable.
using Owen.General.Interfaces;

namespace Owen.ProgrammableRelay.VisualStructures
{
    public class VariableProperty : VisualBaseProperty
    {
        public VariableProperty(uint id, IRealVariable variable) : base(id)
        {
            Variable = variable;
        }

        public IRealVariable Variable { get; }

        public override string ToString() => $"{Id}=@{Variable}";
    }
}
