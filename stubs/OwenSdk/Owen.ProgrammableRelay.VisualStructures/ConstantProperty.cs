// Stand-in for the IDE SDK's compiled constant property: a value of a type.
namespace Owen.ProgrammableRelay.VisualStructures
{
    public class ConstantProperty : VisualBaseProperty
    {
        public ConstantProperty(uint id, object value, VariableType type) : base(id)
        {
            Value = value;
            Type = type;
        }

        public object Value { get; }

        public VariableType Type { get; }

        public override string ToString() => $"{Id}={Value}";
    }
}
