using System.Xml.Serialization;

namespace ElreVio.BinaryVisualizationFormat.Configuration
{
    /// <summary>
    /// The type id table IDsFromTargets.xml: per target display, its objects and their attributes.
    /// </summary>
    [XmlRoot("Config")]
    public class Config
    {
        [XmlElement("Target")]
        public Target[] Target { get; set; }
    }
}
