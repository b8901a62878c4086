// Stand-in for the host's visualization-context messages: an element of the library with the prototype a drop copies.
using System.Drawing;

namespace VisualizationContext.Messages
{
    public sealed class LibraryElementDescriptor
    {
        public LibraryElementDescriptor(Image iconImage, Image thumbnailImage, string title, string description, object prototype)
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
