// Stand-in for the IDE SDK's group of library components.
using System.Collections.Generic;
using System.Drawing;

namespace Owen.ExternalInterfaces.Interfaces
{
    public class LibraryGroup : ILibraryGroupDescriptor
    {
        private readonly IEnumerable<ILibraryElementDescriptor> _children;

        public LibraryGroup(string name, Image image, Image smallImage, IEnumerable<ILibraryElementDescriptor> children)
        {
            Name = name;
            Image = image;
            SmallImage = smallImage;
            _children = children;
        }

        public string Name { get; }

        public Image Image { get; }

        public Image SmallImage { get; }

        public IEnumerable<ILibraryElementDescriptor> GetChildren() => _children;
    }
}
