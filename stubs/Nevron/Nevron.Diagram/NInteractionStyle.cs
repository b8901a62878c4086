// Stand-in for Nevron's interaction style: which interaction marks (handles, bounds) a shape shows.
using System;

namespace Nevron.Diagram
{
    [Serializable]
    public class NInteractionStyle
    {
        public NInteractionStyle(int mask)
        {
            Mask = (InteractionStyleMask)mask;
        }

        public NInteractionStyle(InteractionStyleMask mask)
        {
            Mask = mask;
        }

        public InteractionStyleMask Mask { get; }
    }
}
