// Stand-in for Nevron's label kept at the bounds of its shape (given by the shape's unique id).
using System;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
    [Serializable]
    public class NBoundsLabel : NLabel
    {
        public NBoundsLabel()
        {
        }

        public NBoundsLabel(string text, Guid anchorUniqueId, NMargins margins) : base(text)
        {
        }
    }
}
