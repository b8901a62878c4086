// Stand-in for the IDE SDK's tab of the component library browser: a library document with its title and images.
using System.Drawing;
using Nevron.Diagram;

namespace Owen.ExternalInterfaces
{
    public class LibraryTab
    {
        public LibraryTab(NLibraryDocument document, string title, Image image, Image smallImage)
        {
            Document = document;
            Title = title;
            Image = image;
            SmallImage = smallImage;
        }

        public NLibraryDocument Document { get; }

        public string Title { get; }

        public Image Image { get; }

        public Image SmallImage { get; }
    }
}
