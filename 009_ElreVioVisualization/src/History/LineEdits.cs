using System.Linq;

namespace ElreVio.Visualization.History
{
    /// <summary>A line put into or taken out of a symbol screen with its managed shapes.</summary>
    internal static class LineEdits
    {
        internal static void Insert(SymbolsScreenDrawingDocument document, BaseLineGrid line, int index)
        {
            document.Lines.Insert(index, line);
            foreach (var shape in line.GetManagedShapes().Where(shape => shape.ParentNode == null))
            {
                document.ActiveLayer.AddChild(shape);
            }
        }

        internal static void Remove(SymbolsScreenDrawingDocument document, BaseLineGrid line)
        {
            document.Lines.Remove(line);
            line.OnRemoved();
        }
    }
}
