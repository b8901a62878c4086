// Stand-in for the IDE SDK's undo and redo of a document.
namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IHistoryService
    {
        bool CanUndo();

        bool CanRedo();

        void Undo();

        void Redo();
    }
}
