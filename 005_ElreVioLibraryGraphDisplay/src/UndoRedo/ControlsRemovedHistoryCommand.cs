using System;
using System.Collections.Generic;
using System.Linq;
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.Editors;

namespace ElreVio.LibraryGraphDisplay.UndoRedo
{
    /// <summary>
    /// A control with the place it had among the screen's controls.
    /// </summary>
    public sealed class ControlToIndex
    {
        public ControlToIndex(IControl control, int index)
        {
            Control = control;
            Index = index;
        }

        public IControl Control { get; }

        public int Index { get; }
    }

    /// <summary>
    /// Controls deleted from a screen: undone, they are put back where they were.
    /// </summary>
    internal class ControlsRemovedHistoryCommand : IHistoryCommand
    {
        private readonly List<ControlToIndex> _controls;
        private readonly IControlHost _model;

        public ControlsRemovedHistoryCommand(IEnumerable<ControlToIndex> controls, IControlHost model)
        {
            _controls = controls?.ToList() ?? throw new ArgumentNullException(nameof(controls));
            _model = model ?? throw new ArgumentNullException(nameof(model));
        }

        public void Execute() => _model.DeleteControls(_controls.Select(c => c.Control));

        public void UnExecute() => _model.InsertControls(_controls);
    }
}
