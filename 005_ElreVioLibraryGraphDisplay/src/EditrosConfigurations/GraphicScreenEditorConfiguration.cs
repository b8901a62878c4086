using System.Collections.Generic;
using System.Xml.Serialization;
using ElreVio.GraphicInterfaces;

namespace ElreVio.LibraryGraphDisplay.EditrosConfigurations
{
    /// <summary>
    /// A graphic display with the device's buttons.
    /// </summary>
    public class GraphicScreenEditorConfiguration : DeviceEditorConfiguration
    {
        public List<DeviceButtonConfiguration> DeviceButtons { get; set; } = new List<DeviceButtonConfiguration>();

        [XmlIgnore]
        public override string DisplayType => DisplayTypes.GraphicDisplayLowResources;
    }

    /// <summary>
    /// A button of the device: its number on the device, its text and picture (a file of the device package).
    /// </summary>
    public class DeviceButtonConfiguration
    {
        [XmlAttribute]
        public int Id { get; set; }

        [XmlAttribute]
        public string Text { get; set; }

        [XmlAttribute]
        public string ImagePath { get; set; }
    }
}
