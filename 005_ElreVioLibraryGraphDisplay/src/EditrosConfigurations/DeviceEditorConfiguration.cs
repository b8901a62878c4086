using System.Text;
using System.Xml.Serialization;
using ElreVio.GraphicInterfaces;

namespace ElreVio.LibraryGraphDisplay.EditrosConfigurations
{
    /// <summary>
    /// The screen editor configuration of a device package (an XML file, its xsi:type the display kind): the
    /// exp container template and file the build fills, the z-order and format version of the device, the
    /// code page of its texts.
    /// </summary>
    [XmlInclude(typeof(SlotsConfiguration))]
    [XmlInclude(typeof(GraphicScreenEditorConfiguration))]
    public abstract class DeviceEditorConfiguration : IDeviceFormattingConfiguration
    {
        public bool ZOrderIsDirect { get; set; }

        public string VisualizationContainerTemplatePath { get; set; }

        public string VisualizationContainerPath { get; set; }

        public int CodePage { get; set; } = 1251;

        [XmlIgnore]
        public Encoding Encoding => Encoding.GetEncoding(CodePage);

        public int Version { get; set; } = 1;

        [XmlIgnore]
        public abstract string DisplayType { get; }
    }
}
