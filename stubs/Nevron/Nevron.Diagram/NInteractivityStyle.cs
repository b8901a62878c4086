// Stand-in for Nevron's interactivity style: a shape's tooltip and cursor.
using System;

namespace Nevron.Diagram
{
    [Serializable]
    public class NInteractivityStyle
    {
        public NInteractivityStyle()
        {
        }

        public NInteractivityStyle(string tooltip, CursorType cursor)
        {
            Tooltip = tooltip;
            Cursor.Type = cursor;
        }

        public string Tooltip { get; set; }

        public NCursorAttribute Cursor { get; } = new NCursorAttribute();
    }
}
