using Nevron.Diagram;
using Nevron.Dom;
using Owen.ExternalInterfaces.History;

namespace ElreVio.Visualization.History
{
    /// <summary>A shape inserted into a layer: undo takes it out, redo puts it back.</summary>
    internal sealed class InsertedCommand : HistoryAction
    {
        private readonly INNode _node;
        private readonly NDiagramElementCollection _layer;

        internal InsertedCommand(INNode node, NDiagramElementCollection layer)
        {
            _node = node;
            _layer = layer;
        }

        public override void Undo() => _layer.RemoveChild(_node);

        public override void Redo() => _layer.AddChild(_node);
    }
}
