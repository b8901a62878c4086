/*
 * Pairs Execute with UnExecute as one step of undo and redo history.
 */
namespace ElreVio.LibraryGraphDisplay.UndoRedo
{
    internal interface IHistoryCommand
    {
        void Execute();
        void UnExecute();
    }
}
