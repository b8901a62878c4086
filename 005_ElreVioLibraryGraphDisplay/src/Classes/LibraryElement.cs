using System.Drawing;
using ElreVio.LibraryGraphDisplay.Editors;
using ElreVio.LibraryGraphDisplay.Properties;

namespace ElreVio.LibraryGraphDisplay.Classes
{
    /// <summary>
    /// An element of the library: the control a drop copies (the host clones the prototype), its group,
    /// description and picture (a resource named by the catalogue).
    /// </summary>
    internal sealed class LibraryElement
    {
        public LibraryElement(ControlModel prototype, string groupName, string description, string imageName)
        {
            Prototype = prototype;
            GroupName = groupName;
            LibraryElementDescription = description;
            IconImage = Resources.ResourceManager.GetObject(imageName ?? "") as Image;
        }

        public ControlModel Prototype { get; }

        public string GroupName { get; }

        public string LibraryELementTitle => Prototype.Title;

        public string LibraryElementDescription { get; }

        public Image IconImage { get; }

        public Image ThumbnailImage => IconImage;
    }
}
