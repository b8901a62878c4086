// Stand-in for Nevron's style of the bridges where lines cross.
using System;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
    [Serializable]
    public class NBridgeStyle
    {
        public NBridgeStyle(BridgeShape shape, NSizeL size)
        {
            Shape = shape;
            Size = size;
        }

        public BridgeShape Shape { get; }

        public NSizeL Size { get; }
    }
}
