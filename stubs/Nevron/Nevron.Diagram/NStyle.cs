// Stand-in for Nevron's style of a diagram element: fill, stroke, text, shadow, interactivity and bridges;
// what an element leaves unset it takes from its parent when painted.
using System;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
    [Serializable]
    public class NStyle : ICloneable
    {
        public NFillStyle FillStyle { get; set; }

        public NStrokeStyle StrokeStyle { get; set; }

        public NTextStyle TextStyle { get; set; }

        public NShadowStyle ShadowStyle { get; set; }

        public NInteractivityStyle InteractivityStyle { get; set; } = new NInteractivityStyle();

        public NBridgeStyle BridgeStyle { get; set; }

        public object Clone() => MemberwiseClone();
    }
}
