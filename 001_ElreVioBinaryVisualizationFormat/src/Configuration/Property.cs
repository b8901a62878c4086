using System.Xml.Serialization;

namespace ElreVio.BinaryVisualizationFormat.Configuration
{
    /// <summary>
    /// TypeId is read from an XML attribute, so its text must parse as a byte: 0 to 255.
    /// </summary>
    public class Property
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public byte TypeId { get; set; }
    }
}
