// Stand-in for the IDE SDK's undoable action of a document's history.
namespace Owen.ExternalInterfaces.History
{
    public abstract class HistoryAction
    {
        public abstract void Undo();

        public abstract void Redo();
    }
}
