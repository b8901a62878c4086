/*
 * Undo-redo step for adding controls: Execute adds the stored controls to the host, and UnExecute
 * deletes the same controls again.
 */
using ElreVio.GraphicInterfaces;
using ElreVio.LibraryGraphDisplay.Editors;
using System;
using System.Collections.Generic;

namespace ElreVio.LibraryGraphDisplay.UndoRedo
{
	/// <summary>
	/// The simple undo-redo command for adding graphic controls to screen ;
	/// </summary>
	internal class ControlsAddedHistoryCommand : IHistoryCommand
	{
		/// <summary>
		/// The sequence is stored as given rather than as a snapshot, so each Execute and UnExecute
		/// enumerates the caller's sequence anew.
		/// </summary>
		private readonly IEnumerable<IControl> _controlsAdded;
		private readonly IControlHost _model;

		public ControlsAddedHistoryCommand(IEnumerable<IControl> controlsAdded, IControlHost model)
		{
			this._controlsAdded = (controlsAdded ?? throw new ArgumentNullException(nameof(controlsAdded)));
			this._model = (model ?? throw new ArgumentNullException(nameof(model)));
		}

		public void Execute()
		{
			_model.AddControls(_controlsAdded);
		}

		public void UnExecute()
		{
			_model.DeleteControls(_controlsAdded);
		}
	}
}
