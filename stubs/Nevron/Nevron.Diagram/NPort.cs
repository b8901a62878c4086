// Stand-in for Nevron's connection port of a shape: a point that connector plugs attach to.
using System;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
    [Serializable]
    public abstract class NPort : NDiagramElement
    {
        /// <summary>The shape the port belongs to.</summary>
        public NModel Shape => (ParentNode as NDiagramElement)?.ParentNode as NModel;

        public abstract NPointF Location { get; }
    }
}
