// Stand-in for Nevron's cursor of a shape.
using System;

namespace Nevron.Diagram
{
    [Serializable]
    public class NCursorAttribute
    {
        public CursorType Type { get; set; } = CursorType.Default;
    }
}
