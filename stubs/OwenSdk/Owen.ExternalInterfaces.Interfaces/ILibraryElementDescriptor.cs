// Stand-in for the IDE SDK's library component: its images, title, description and prototype.
using System.Drawing;

namespace Owen.ExternalInterfaces.Interfaces
{
    public interface ILibraryElementDescriptor
    {
        Image IconImage { get; }

        Image ThumbnailImage { get; }

        string LibraryELementTitle { get; }

        string LibraryElementDescription { get; }

        object Prototype { get; }
    }
}
