// Stand-in for Nevron's frame of a document's background.
using System;

namespace Nevron.Diagram
{
    [Serializable]
    public class NFrameStyle
    {
        public bool Visible { get; set; } = true;
    }
}
