using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.History;

namespace ElreVio.Visualization.History
{
    /// <summary>An element resized: undo gives it back its state before, redo the state after.</summary>
    internal sealed class ResizeCommand : HistoryAction
    {
        private readonly BaseElement _element;
        private StateMemento _state;

        internal ResizeCommand(BaseElement element, StateMemento before)
        {
            _element = element;
            _state = before;
        }

        public override void Undo() => Swap();

        public override void Redo() => Swap();

        /// <summary>
        /// Undo and redo are the same swap: the current state is saved before the stored one is
        /// restored, so each call reverses the last.
        /// </summary>
        private void Swap()
        {
            var current = _element.CreateStateMemento();
            _element.SetStateMemento(_state);
            _state = current;
            if (_element is ControlElement control)
            {
                // Reads the restored bounds, so it must follow SetStateMemento.
                control.SetSymbolCountFromBounds(control.Bounds);
            }
            _element.Redraw();
        }
    }
}
