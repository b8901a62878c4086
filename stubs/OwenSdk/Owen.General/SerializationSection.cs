// Stand-in for the vendor library's serialization section: a named object with child sections.
using System;
using System.Collections.Generic;

namespace Owen.General
{
    [Serializable]
    public class SerializationSection
    {
        public SerializationSection(object obj, string name)
        {
            Object = obj;
            Name = name;
        }

        public object Object { get; }

        public string Name { get; }

        public List<SerializationSection> Children { get; } = new List<SerializationSection>();
    }
}
