using System.Collections.Generic;
using System.Drawing;

namespace ElreVio.LibraryGraphDisplay.Classes
{
    /// <summary>
    /// A group of the element library with its elements.
    /// </summary>
    internal sealed class LibraryGroup
    {
        public LibraryGroup(LibraryGroup parent, Image image, string name, List<LibraryElement> children)
        {
            Parent = parent;
            Image = image;
            Name = name;
            Children = children;
        }

        public LibraryGroup Parent { get; }

        public string Name { get; }

        public Image Image { get; }

        /// <summary>
        /// Returns the same image as Image. No separate small version is kept.
        /// </summary>
        public Image SmallImage => Image;

        /// <summary>
        /// The list passed in is kept by reference, so the caller's later changes show here.
        /// </summary>
        public List<LibraryElement> Children { get; }
    }
}
