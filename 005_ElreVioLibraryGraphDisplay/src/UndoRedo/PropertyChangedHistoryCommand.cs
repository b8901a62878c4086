/*
 * Undo-redo step for a property edit: Execute writes the new value and UnExecute writes the old
 * one, both through SetValue with the same two true flags.
 */
using ElreVio.LibraryGraphDisplay.ControlsProperties;
using System;

namespace ElreVio.LibraryGraphDisplay.UndoRedo
{
    internal class PropertyChangedHistoryCommand : IHistoryCommand
    {
        private readonly BasePropertyElement _property;
        private readonly object _oldValue;
        private readonly object _newValue;

        public PropertyChangedHistoryCommand(BasePropertyElement property, object oldValue, object newValue)
        {
            this._property = (property ?? throw new ArgumentNullException(nameof(property)));
            // Only the property is null-checked, so null old or new values are stored and written
            // back exactly as given.
            this._oldValue = oldValue;
            this._newValue = newValue;
        }

        public void Execute()
        {
            _property.SetValue(_newValue, true, true);
        }

        public void UnExecute()
        {
            _property.SetValue(_oldValue, true, true);
        }
    }
}
