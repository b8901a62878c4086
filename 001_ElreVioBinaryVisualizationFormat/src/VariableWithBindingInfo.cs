using System;
using ElreVio.GraphicInterfaces;

namespace ElreVio.BinaryVisualizationFormat
{
    /// <summary>
    /// One bound variable with the read/write of its binding; name, type and emptiness come from the
    /// variable the selector gives for its id.
    /// </summary>
    public class VariableWithBindingInfo : IVariable
    {
        private IVariable _variable;

        public VariableWithBindingInfo(Guid id, bool isReadWrite)
        {
            Id = id;
            IsReadWrite = isReadWrite;
        }

        public Guid Id { get; }

        public bool IsReadWrite { get; }

        public string Name
        {
            get => _variable?.Name;
            set => _variable.Name = value;
        }

        public bool IsEmpty => _variable?.IsEmpty ?? true;

        public VariableType Type => _variable?.Type ?? VariableType.None;

        internal VariableWithBindingInfo WithVariable(IVariable variable)
        {
            _variable = variable;
            return this;
        }
    }
}
