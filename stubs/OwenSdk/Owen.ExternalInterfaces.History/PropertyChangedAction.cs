// Stand-in for the IDE SDK's undoable change of a property: undo sets the recorded value back (by reflection)
// and keeps the value it replaced for redo.
namespace Owen.ExternalInterfaces.History
{
    public class PropertyChangedAction : HistoryAction
    {
        private readonly object _target;
        private StateProperty _state;

        public PropertyChangedAction(object target, StateProperty state)
        {
            _target = target;
            _state = state;
        }

        public override void Undo() => Swap();

        public override void Redo() => Swap();

        private void Swap()
        {
            var property = _target.GetType().GetProperty(_state.Name);
            var current = property.GetValue(_target, null);
            property.SetValue(_target, _state.Value, null);
            _state = new StateProperty(_state.Name, current);
        }
    }
}
