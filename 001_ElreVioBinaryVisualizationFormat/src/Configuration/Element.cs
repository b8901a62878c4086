using System.Xml.Serialization;

namespace ElreVio.BinaryVisualizationFormat.Configuration
{
    /// <summary>
    /// An object type; Property is null when the object has no attributes listed.
    /// </summary>
    public class Element
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public byte TypeId { get; set; }

        [XmlElement("Property")]
        public Property[] Property { get; set; }
    }
}
