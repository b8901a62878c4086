// Stand-in for the IDE SDK's node container that writes its pending user edits when the IDE asks (on save).
namespace Owen.ExternalInterfaces
{
    public interface ICommitUserChanges
    {
        void Commit();
    }
}
