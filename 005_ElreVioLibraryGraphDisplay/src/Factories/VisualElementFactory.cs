using System;
using System.Xml.Serialization;
using ElreVio.LibraryGraphDisplay.Editors;

namespace ElreVio.LibraryGraphDisplay.Factories
{
    /// <summary>
    /// An entry of the control catalogue (read from its XML): the control model's full type name, its group
    /// (TypeGroup "_" keeps it out of the library), the library group and description, the library picture.
    /// </summary>
    public class VisualElementFactory
    {
        [XmlAttribute]
        public string TypeNameElement { get; set; }

        [XmlAttribute]
        public string TypeGroup { get; set; }

        [XmlAttribute]
        public string GroupNameElement { get; set; }

        [XmlAttribute]
        public string LibraryElementDescription { get; set; }

        [XmlAttribute]
        public string LibraryControlImageName { get; set; }

        /// <summary>
        /// A new control of the entry's model, made for the display kind.
        /// </summary>
        internal ControlModel CreateElement(string displayType)
        {
            var type = typeof(VisualElementFactory).Assembly.GetType(TypeNameElement) ?? throw new ArgumentException(TypeNameElement);
            return (ControlModel)Activator.CreateInstance(type);
        }
    }
}
