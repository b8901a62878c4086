using System;

namespace ElreVio.Visualization.Domain.ContainersVer2.Editor
{
    /// <summary>The properties of an element selected in the module's editor, as the host's property panel shows them.</summary>
    public sealed class ElementProperty
    {
        public ElementProperty(object properties, string title, Guid elementUniqueId)
        {
            Properties = properties;
            Title = title;
            ElementUniqueId = elementUniqueId;
        }

        public object Properties { get; }

        public string Title { get; }

        public Guid ElementUniqueId { get; }

        public ElementProperty ChangeTitle(string title) => new ElementProperty(Properties, title, ElementUniqueId);
    }
}
