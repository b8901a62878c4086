using Owen.ExternalInterfaces.History;

namespace ElreVio.Visualization.History
{
    /// <summary>A line inserted into a symbol screen: undo takes it (and its menu button) out, redo puts it back.</summary>
    internal sealed class InsertLineCommand : HistoryAction
    {
        private readonly BaseLineGrid _line;
        private readonly SymbolsScreenDrawingDocument _document;
        private readonly int _index;

        internal InsertLineCommand(BaseLineGrid line, SymbolsScreenDrawingDocument document, int index)
        {
            _line = line;
            _document = document;
            _index = index;
        }

        public override void Undo() => LineEdits.Remove(_document, _line);

        public override void Redo() => LineEdits.Insert(_document, _line, _index);
    }
}
