/*
 * Writes the visualization tree in binary form with BinaryFormatter. A SerializationVer1Service
 * object is serialized first, then that same service writes the tree into the same MemoryStream,
 * and the whole buffer is returned as a byte array.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using ElreVio.Visualization.ApplicationLayer;
using ElreVio.Visualization.Entities;
using static ElreVio.Visualization.Entities.VisualizationTree;

namespace ElreVio.Visualization.Infrastructure.Details.Serialization
{
    public sealed class SerializeSymbolsAsBinaryCommandProcessor : ISerializeCommandProcessor
    {
        internal SerializeSymbolsAsBinaryCommandProcessor()
        {
        }

        public IEnumerable<byte> Handle(SerializeCommand command)
        {
            var formatter = new BinaryFormatter();
            using var stream = new MemoryStream();
            var serializationVersion = new SerializationVer1Service();
            // The version object goes into the stream before the tree data, so the stream always
            // begins with it.
            formatter.Serialize(stream, serializationVersion);
            serializationVersion.Serialize(formatter, stream, (VisualizationTree)command.VisualizationTree);

            return stream.ToArray();
        }
    }
}
