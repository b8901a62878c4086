using Owen.ExternalInterfaces.History;

namespace ElreVio.Visualization.History
{
    /// <summary>A line moved: undo moves it back, redo again.</summary>
    internal sealed class TranslateLineCommand : HistoryAction
    {
        private readonly BaseLineGrid _line;
        private readonly float _dx;
        private readonly float _dy;

        internal TranslateLineCommand(BaseLineGrid line, float dx, float dy)
        {
            _line = line;
            _dx = dx;
            _dy = dy;
        }

        /// <summary>
        /// Undo moves by the negated offsets: a move of dx 10, dy -5 is undone by (-10, 5).
        /// </summary>
        public override void Undo() => _line.Translate(-_dx, -_dy);

        public override void Redo() => _line.Translate(_dx, _dy);
    }
}
