using System;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.Visualization
{
    public sealed class SymbolsScreenDocumentSnapshot
    {
        public SymbolsScreenDocumentSnapshot(Guid uniqueId, int symbolsPerLine, int countLines, float width, float height, IEnumerable<ControlElementSnapshot> elementSnapshots)
        {
            UniqueId = uniqueId;
            SymbolsPerLine = symbolsPerLine;
            CountLines = countLines;
            Width = width;
            Height = height;
            // ToList copies the elements, so later changes to the source sequence leave the
            // snapshot as it was; a null sequence throws.
            ElementSnapshots = elementSnapshots.ToList();
        }

        public Guid UniqueId { get; }

        public int SymbolsPerLine { get; }

        public int CountLines { get; }

        public float Width { get; }

        public float Height { get; }

        public IList<ControlElementSnapshot> ElementSnapshots { get; }
    }
}
