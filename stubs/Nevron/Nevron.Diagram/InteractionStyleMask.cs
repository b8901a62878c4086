// Stand-in for Nevron's interaction marks of a shape.
using System;

namespace Nevron.Diagram
{
    [Flags]
    public enum InteractionStyleMask
    {
        None = 0,
        All = 0xFF
    }
}
