// Stand-in for the IDE SDK's owner of the component library browser (the host).
namespace Owen.ExternalInterfaces
{
    public interface ILibraryController
    {
        LibraryBrowser LibraryBrowser { get; }
    }
}
