// Stand-in for the IDE SDK's library component.
using System.Drawing;

namespace Owen.ExternalInterfaces.Interfaces
{
    public class LibraryElement : ILibraryElementDescriptor
    {
        public LibraryElement(Image iconImage, Image thumbnailImage, string title, string description, object prototype)
        {
            IconImage = iconImage;
            ThumbnailImage = thumbnailImage;
            LibraryELementTitle = title;
            LibraryElementDescription = description;
            Prototype = prototype;
        }

        public Image IconImage { get; }

        public Image ThumbnailImage { get; }

        public string LibraryELementTitle { get; }

        public string LibraryElementDescription { get; }

        public object Prototype { get; }
    }
}
