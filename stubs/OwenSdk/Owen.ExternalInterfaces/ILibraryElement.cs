// Stand-in for the IDE SDK's element of a component library: it makes its library master.
using Nevron.Diagram;

namespace Owen.ExternalInterfaces
{
    public interface ILibraryElement
    {
        NMaster CreateMaster();
    }
}
