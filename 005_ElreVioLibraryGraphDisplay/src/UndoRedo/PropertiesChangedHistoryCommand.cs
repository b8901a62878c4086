using System;
using System.Collections.Generic;
using System.Linq;
using ElreVio.LibraryGraphDisplay.ControlsProperties;

namespace ElreVio.LibraryGraphDisplay.UndoRedo
{
    /// <summary>
    /// Properties of several controls changed in one step (a move, a resize, an alignment).
    /// </summary>
    internal class PropertiesChangedHistoryCommand : IHistoryCommand
    {
        private readonly List<PropertyChangedHistoryCommand> _changes;

        public PropertiesChangedHistoryCommand(List<(BasePropertyElement property, object oldValue, object newValue)> changes)
        {
            _changes = (changes ?? throw new ArgumentNullException(nameof(changes)))
                .Where(c => !Equals(c.oldValue, c.newValue))
                .Select(c => new PropertyChangedHistoryCommand(c.property, c.oldValue, c.newValue)).ToList();
        }

        public void Execute() => _changes.ForEach(c => c.Execute());

        public void UnExecute() => _changes.ForEach(c => c.UnExecute());
    }
}
