using ElreVio.Visualization;
using Owen.ExternalInterfaces.History;

namespace ElreVio.Visualization.History
{
    /// <summary>A group of a symbol screen's edits of its lines; the grid is drawn again after undo and redo.</summary>
    internal sealed class GroupCommand : GroupAction
    {
        private readonly SymbolsScreenDrawingDocument _document;

        internal GroupCommand(string name, SymbolsScreenDrawingDocument document) : base(name, document)
        {
            _document = document;
        }

        public override void Undo()
        {
            base.Undo();
            _document.RefreshBackground();
        }

        public override void Redo()
        {
            base.Redo();
            _document.RefreshBackground();
        }
    }
}
