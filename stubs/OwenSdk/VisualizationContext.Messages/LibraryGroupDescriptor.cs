// Stand-in for the host's visualization-context messages: a group of the element library.
using System.Collections.Generic;
using System.Drawing;

namespace VisualizationContext.Messages
{
    public sealed class LibraryGroupDescriptor
    {
        public LibraryGroupDescriptor(string name, Image image, Image smallImage, IEnumerable<LibraryElementDescriptor> children)
        {
            Name = name;
            Image = image;
            SmallImage = smallImage;
            Children = children;
        }

        public string Name { get; }

        public Image Image { get; }

        public Image SmallImage { get; }

        public IEnumerable<LibraryElementDescriptor> Children { get; }
    }
}
