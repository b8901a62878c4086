// Stand-in for Nevron's background of a document: its fill and frame.
using System;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
    [Serializable]
    public class NBackgroundStyle
    {
        public NFillStyle FillStyle { get; set; }

        public NFrameStyle FrameStyle { get; } = new NFrameStyle();
    }
}
