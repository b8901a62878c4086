// Stand-in for the IDE SDK's service that adds a library document as a tab of the library browser.
using System.Drawing;
using Nevron.Diagram;

namespace Owen.ExternalInterfaces
{
    public class AddLibraryComponentTabService
    {
        private readonly LibraryBrowser _browser;

        public AddLibraryComponentTabService(LibraryBrowser browser)
        {
            _browser = browser;
        }

        public void AddTabFromDocument(NLibraryDocument document, string title, Image image, Image smallImage)
        {
            _browser?.AddTab(new LibraryTab(document, title, image, smallImage));
        }
    }
}
