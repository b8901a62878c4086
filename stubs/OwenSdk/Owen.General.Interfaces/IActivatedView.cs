// Stand-in for the vendor library Owen.General: a node container that the IDE tells when its view is shown
// and when it is left; stubs/Host calls it.
namespace Owen.General.Interfaces
{
    public interface IActivatedView
    {
        void OnActivatedView();

        void OnDeactivatedView();
    }
}
