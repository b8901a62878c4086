using System;

namespace ElreVio.LibraryGraphDisplay.Persistency.Converters
{
    /// <summary>
    /// A bound variable as saved; opened, it is looked up by its Id in the host.
    /// </summary>
    public sealed class PersistenceVariable
    {
        public PersistenceVariable(Guid id, string name, string type, string className)
        {
            Id = id;
            Name = name;
            Type = type;
            ClassName = className;
        }

        public Guid Id { get; }

        public string Name { get; }

        public string Type { get; }

        public string ClassName { get; }
    }
}
