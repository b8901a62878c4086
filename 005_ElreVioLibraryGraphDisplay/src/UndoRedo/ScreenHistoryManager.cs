/*
 * Keeps undo and redo stacks of history commands. A new command goes onto the undo stack and
 * empties the redo stack. Undo moves the top command to the redo stack after UnExecute, and Redo
 * moves it back after Execute. StateChanged fires after each of these stack changes.
 */
using System;
using System.Collections.Generic;

namespace ElreVio.LibraryGraphDisplay.UndoRedo
{
    /// <summary>
    /// Provides undo-redo commands for changing the states screens inner objects
    /// </summary>
    internal sealed class ScreenHistoryManager
    {
        private readonly Stack<IHistoryCommand> _undoCommands;

        private readonly Stack<IHistoryCommand> _redoCommands;

        /// <summary>
        /// Fires if state of command stack is mutated 
        /// </summary>
        public event EventHandler StateChanged;

        private bool _isExecuting;

        /// <summary>
        /// Initializes the screen history manager
        /// </summary>
        /// <param name="stackDepth">makimum steps of undo-redo opearions </param>
        public ScreenHistoryManager(int stackDepth = 50)
        {
            // stackDepth is passed as the initial capacity of each Stack.
            _undoCommands = new Stack<IHistoryCommand>(stackDepth);
            _redoCommands = new Stack<IHistoryCommand>(stackDepth);
        }

        public void PushNewCommand(IHistoryCommand command)
        {
            // Commands pushed while Undo or Redo is running are discarded, so replaying a command
            // does not record it again.
            if (_isExecuting)
                return;

            _undoCommands.Push(command);
            // A new edit starts a new branch, so redo entries recorded before it can no longer be
            // replayed.
            _redoCommands.Clear();

            RaiseStateChanged();
        }

        public void Undo()
        {
            try
            {
                if (!CanUndo)
                    return;

                _isExecuting = true;

                // The command is popped before UnExecute runs. If UnExecute throws, the command is
                // not pushed to redo, and finally still clears the flag.
                var undo = _undoCommands.Pop();
                undo.UnExecute();
                _redoCommands.Push(undo);

                RaiseStateChanged();
            }
            finally
            {
                _isExecuting = false;
            }
        }

        public void Redo()
        {
            try
            {
                if (!CanRedo)
                    return;

                _isExecuting = true;

                var redo = _redoCommands.Pop();
                redo.Execute();
                _undoCommands.Push(redo);

                RaiseStateChanged();
            }
            finally
            {
                _isExecuting = false;
            }
        }

        public bool CanUndo => _undoCommands.Count > 0;

        public bool CanRedo => _redoCommands.Count > 0;

        private void RaiseStateChanged()
        {
            StateChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
