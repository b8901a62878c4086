using Owen.ExternalInterfaces.History;

namespace ElreVio.Visualization.History
{
    /// <summary>A line removed from a symbol screen: undo puts it (and its menu button) back, redo takes it out.</summary>
    internal sealed class RemoveLineCommand : HistoryAction
    {
        private readonly BaseLineGrid _line;
        private readonly SymbolsScreenDrawingDocument _document;
        private readonly int _index;

        internal RemoveLineCommand(BaseLineGrid line, SymbolsScreenDrawingDocument document, int index)
        {
            _line = line;
            _document = document;
            _index = index;
        }

        public override void Undo() => LineEdits.Insert(_document, _line, _index);

        public override void Redo() => LineEdits.Remove(_document, _line);
    }
}
