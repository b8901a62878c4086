using System.Collections.Generic;
using System.Xml.Serialization;
using ElreVio.GraphicInterfaces;

namespace ElreVio.LibraryGraphDisplay.EditrosConfigurations
{
    /// <summary>
    /// A display whose screens hold one control in each of fixed places (slots).
    /// </summary>
    public class SlotsConfiguration : DeviceEditorConfiguration
    {
        public List<SlotConfiguration> Slots { get; set; } = new List<SlotConfiguration>();

        [XmlIgnore]
        public override string DisplayType => DisplayTypes.SlotDisplay;
    }

    public class SlotConfiguration
    {
        [XmlAttribute]
        public int X { get; set; }

        [XmlAttribute]
        public int Y { get; set; }

        [XmlAttribute]
        public int Width { get; set; }

        [XmlAttribute]
        public int Height { get; set; }
    }
}
