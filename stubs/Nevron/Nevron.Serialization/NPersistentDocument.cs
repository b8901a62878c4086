// Stand-in for Nevron's persistent document: the sections written or read.
using System;
using System.Collections.Generic;

namespace Nevron.Serialization
{
    [Serializable]
    public class NPersistentDocument
    {
        public List<NPersistentSection> Sections { get; } = new List<NPersistentSection>();
    }
}
