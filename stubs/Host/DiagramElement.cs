// Stand-in for an element of the IDE's program diagram that stands for an input or output of an
// extension module.
using System;
using Nevron.Diagram;
using Owen.ProgrammableRelay;

namespace Host
{
    public sealed class DiagramElement : NDiagramElement, IDynamicElement
    {
        public DiagramElement(int index, string title, NDrawingDocument drawing)
        {
            Index = index;
            Title = title;
            Drawing = drawing;
        }

        public Guid UniqueId { get; } = Guid.NewGuid();

        public int Index { get; }

        public string Title { get; set; }
    }
}
