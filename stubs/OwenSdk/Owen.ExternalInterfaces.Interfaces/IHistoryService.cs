// Stand-in for the IDE SDK's undo and redo of a document.
namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IHistoryService
    {
        bool CanUndo { get; }

        bool CanRedo { get; }

        void Undo();

        void Redo();
    }
}
