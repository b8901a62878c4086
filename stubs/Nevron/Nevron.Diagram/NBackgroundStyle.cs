// Stand-in for Nevron's background of a document: its fill and frame.
using System;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
    [Serializable]
    public class NBackgroundStyle
    {
        // Nevron fills a document's background white unless told otherwise.
        public NFillStyle FillStyle { get; set; } = new NColorFillStyle(System.Drawing.Color.White);

        public NFrameStyle FrameStyle { get; } = new NFrameStyle();
    }
}
