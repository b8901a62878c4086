// Stand-in for Nevron's named style sheet of a document.
using System;

namespace Nevron.Diagram
{
    [Serializable]
    public class NStyleSheet : NStyleableElement
    {
        public NStyleSheet(string name)
        {
            Name = name;
        }
    }
}
