/*
 * Undo-redo step for a move, kept as two control sets. Execute replaces the before set with the
 * after set on the host, and UnExecute swaps them back.
 */
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.Editors;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.LibraryGraphDisplay.UndoRedo
{
	internal class ControlsMovedHistoryCommand : IHistoryCommand
	{
		private readonly IEnumerable<IControl> _controlsAfterMove;
		private readonly IEnumerable<IControl> _controlsBeforeMove;
		private readonly IControlHost _model;

		public ControlsMovedHistoryCommand(IEnumerable<IControl> controlsAfterMove, IEnumerable<IControl> controlsBeforeMove, IControlHost model)
		{
			// ToArray snapshots both sequences, so later changes to the caller's collections do
			// not alter what undo and redo replay.
			this._controlsAfterMove = (controlsAfterMove?.ToArray() ?? throw new ArgumentNullException(nameof(controlsAfterMove)));
			this._controlsBeforeMove = (controlsBeforeMove?.ToArray() ?? throw new ArgumentNullException(nameof(controlsBeforeMove)));
			this._model = (model ?? throw new ArgumentNullException(nameof(model)));
		}

		public void Execute()
		{
            // In both directions delete runs before add, so the outgoing set is removed before the
            // incoming set is added.
            _model.DeleteControls(_controlsBeforeMove);
            _model.AddControls(_controlsAfterMove);
		}

		public void UnExecute()
		{
            _model.DeleteControls(_controlsAfterMove);
            _model.AddControls(_controlsBeforeMove);
        }
	}
}
