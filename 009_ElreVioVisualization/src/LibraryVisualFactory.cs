using System;
using System.Linq;
using ElreVio.Visualization.Factories;
using ElreVio.Visualization.Properties;
using Nevron.Diagram;
using Owen.ExternalInterfaces;
using Owen.ExternalInterfaces.Interfaces;

namespace ElreVio.Visualization
{
    /// <summary>
    /// The element library of a symbol screen's editor: one library tab of the catalogue's elements (each drawn
    /// for the device's display), put into the host's library browser.
    /// </summary>
    internal sealed class LibraryVisualFactory : ILibraryFactory
    {
        private readonly IHostContract _host;
        private readonly VisualDataProxy _visualData;
        private readonly AddLibraryComponentTabService _addTabService;

        public LibraryVisualFactory(IHostContract host, VisualDataProxy visualData, AddLibraryComponentTabService addTabService)
        {
            _host = host;
            _visualData = visualData;
            _addTabService = addTabService;
        }

        public void InitializeLibrary(IDocumentContainerWithLibraryComponents documentContainer, Type typeLibraryDocument)
        {
            var display = DisplayRenderingFactory.Create(_host.GetDeviceDescription().DeviceFamily.Display);
            var library = new NLibraryDocument { Info = { Title = Resources.String3 } };
            foreach (var element in _visualData.GetElementFactories().Select(factory => factory.CreateElement(display)))
            {
                library.Masters.Add(element.CreateMaster());
            }
            _addTabService.AddTabFromDocument(library, library.Info.Title, Resources.Screens_32, Resources.Screen_16);
        }
    }
}
