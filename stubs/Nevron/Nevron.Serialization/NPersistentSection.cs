// Stand-in for Nevron's persistent section: one named object written.
using System;

namespace Nevron.Serialization
{
    [Serializable]
    public class NPersistentSection
    {
        public NPersistentSection(string name, object obj)
        {
            Name = name;
            Object = obj;
        }

        public string Name { get; }

        public object Object { get; }
    }
}
