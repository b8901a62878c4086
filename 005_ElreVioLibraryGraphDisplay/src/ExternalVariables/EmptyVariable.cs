using System;
using ElreVio.GraphicInterfaces;

namespace ElreVio.LibraryGraphDisplay.ExternalVariables
{
    /// <summary>
    /// The value of a property bound to no variable.
    /// </summary>
    public sealed class EmptyVariable : IVariable
    {
        /// <summary>
        /// The only instance; the constructor is private, so no other can be made.
        /// </summary>
        public static EmptyVariable Instance { get; } = new EmptyVariable();

        private EmptyVariable()
        {
        }

        public Guid Id => Guid.Empty;

        /// <summary>
        /// Writes are ignored, so Name always reads empty.
        /// </summary>
        public string Name { get => string.Empty; set { } }

        public bool IsEmpty => true;

        public VariableType Type => VariableType.None;

        public bool IsReadWrite => false;

        public override string ToString() => string.Empty;
    }
}
