// Stand-in for Nevron's protection bits.
using System;

namespace Nevron.Diagram
{
    [Flags]
    public enum AbilitiesMask
    {
        None = 0,
        Select = 0x1,
        MoveX = 0x2,
        ResizeX = 0x8,
        Delete = 0x40,
        Attachments = 0x100,
        Vertices = 0x400,
        All = 0xFFFFFF,
        AllExceptAttachmentsAndVertices = All & ~Attachments & ~Vertices
    }
}
