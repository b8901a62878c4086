/*
 * Turns each library group descriptor of the document container into a library tab. Each child
 * becomes an NMaster that stores its title, its description and its Prototype in Tag. The master
 * also gets new Bitmap copies of the child's icon and thumbnail, so it does not share those image
 * objects. The filled NLibraryDocument is handed to AddLibraryComponentTabService with the group's
 * name and images.
 */
using System.Linq;
using Nevron.Diagram;
using Nevron.Dom;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ExternalInterfaces.Properties;

namespace ElreVio.Visualization.Factories
{
    /// <summary>
    /// Создает Библиотеку для данного проекта
    /// </summary>
    public sealed class ModuleVisualLibraryFactory : ILibraryFactory
    {
        private readonly AddLibraryComponentTabService _addComponentTab;
        public ModuleVisualLibraryFactory(AddLibraryComponentTabService createComponentTab)
        {
            _addComponentTab = createComponentTab;
        }

        public void InitializeLibrary(IDocumentContainerWithLibraryComponents documentContainer, System.Type type)
        {
            foreach (var library in documentContainer.GetLibraryGroupDescriptors())
            {
                var title = library.Name;
                var libraryDocument = new NLibraryDocument { Info = { Title = title } };

                // Cancels every node removal, so masters cannot be removed from the library
                // document once they are added.
                libraryDocument.EventSinkService.NodeRemoving += args =>
                {
                    args.Cancel = true;
                };

                foreach (var master in library.GetChildren().Select(item => new NMaster
                {
                     IconImage = new System.Drawing.Bitmap(item.IconImage),
                     ThumbnailImage = new System.Drawing.Bitmap(item.ThumbnailImage),
                     Name = item.LibraryELementTitle,
                     Prompt = item.LibraryElementDescription,
                     Tag = item.Prototype
                }))
                {
                    libraryDocument.AddChild(master);
                }

                _addComponentTab.AddTabFromDocument(libraryDocument, title, library.Image, library.SmallImage);
            }
        }
    }
}
