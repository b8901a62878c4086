using System.Xml.Serialization;

namespace ElreVio.BinaryVisualizationFormat.Configuration
{
    public class Target
    {
        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>
        /// Each repeated Element child maps to one array item, with no wrapping element around
        /// them.
        /// </summary>
        [XmlElement("Element")]
        public Element[] Element { get; set; }
    }
}
