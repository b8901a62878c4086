// Stand-in for Nevron's persistency manager: writes its persistent document's sections to a stream and
// reads them back (binary format: the .NET binary formatter).
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Nevron.Serialization
{
    public class NPersistencyManager
    {
        public NPersistentDocument PersistentDocument { get; set; }

        public bool SaveToStream(Stream stream, PersistencyFormat format, object context)
        {
            try
            {
                // The format and context are ignored in this stub, unlike Nevron, which writes the
                // format asked for.
                new BinaryFormatter().Serialize(stream, PersistentDocument);
                return true;
            }
            catch (SerializationException)
            {
                return false;
            }
        }

        public bool LoadFromStream(Stream stream, PersistencyFormat format, object context)
        {
            try
            {
                PersistentDocument = (NPersistentDocument)new BinaryFormatter().Deserialize(stream);
                return true;
            }
            catch (Exception e) when (e is SerializationException || e is InvalidCastException)
            {
                return false;
            }
        }

        public object GetObjectFromSection(string name) => PersistentDocument.Sections.FirstOrDefault(section => section.Name == name)?.Object;
    }
}
