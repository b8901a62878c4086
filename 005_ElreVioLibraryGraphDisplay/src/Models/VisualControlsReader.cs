/*
 * Reads a list of VisualElementFactory objects from an XML resource embedded in the same assembly
 * as this class, using XmlSerializer. A null or empty name, or a resource that does not exist,
 * yields an empty sequence instead of an error.
 */
using ElreVio.LibraryGraphDisplay.Factories;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace ElreVio.LibraryGraphDisplay.Models
{
    public sealed class VisualControlsReader
    {
        private readonly string _resourceFileName;

        public VisualControlsReader(string resourceFileName)
        {
            _resourceFileName = resourceFileName;
        }

        internal IEnumerable<VisualElementFactory> GetVisualElements()
        {
            var fileName = _resourceFileName;

            if (string.IsNullOrEmpty(fileName))
            {
                return Enumerable.Empty<VisualElementFactory>();
            }

            var resourceStream = typeof(VisualControlsReader).Assembly.GetManifestResourceStream(fileName);

            if (resourceStream is null)
            {
                return Enumerable.Empty<VisualElementFactory>();
            }

            var serializer = new XmlSerializer(typeof(List<VisualElementFactory>));
            // Throws with the resource name as the message only when deserialization does not
            // produce a list; malformed XML fails inside Deserialize.
            return serializer.Deserialize(resourceStream) as IEnumerable<VisualElementFactory> ?? throw new ArgumentException(fileName);
        }
    }
}
