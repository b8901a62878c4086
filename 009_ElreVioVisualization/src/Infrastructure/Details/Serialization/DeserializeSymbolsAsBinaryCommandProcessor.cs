/*
 * Rebuilds a visualization tree from a byte array with a BinaryFormatter whose binder is
 * SymbolsSerializationBinder. The first object read picks the reader: a version service reads the
 * rest, or else a fixed older service rereads from the start.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using ElreVio.Visualization.ApplicationLayer;
using ElreVio.Visualization.Entities;
using static ElreVio.Visualization.Entities.VisualizationTree;

namespace ElreVio.Visualization.Infrastructure.Details.Serialization
{
    public sealed class DeserializeSymbolsAsBinaryCommandProcessor : IDeserializeCommandProcessor
    {
        internal DeserializeSymbolsAsBinaryCommandProcessor()
        {
        }

        public void Handle(DeserializeCommand command)
        {
            var formatter = new BinaryFormatter { Binder = new SymbolsSerializationBinder() };
            using var ms = new MemoryStream(command.SerializedData);
            // The first object acts as a version marker; the matching service reads the remaining
            // data from the current stream position.
            if (formatter.Deserialize(ms) is BaseSerializationService serializationVersion)
            {
                serializationVersion.Deserialize(formatter, ms, (VisualizationTree)command.VisualizationTree);
            }
            else
            {
                // Rewinding is needed because the first read consumed bytes that the older
                // format's reader expects.
                ms.Seek(0, SeekOrigin.Begin);
                OldSerializationService.Instance.Deserialize(formatter,
                                                             ms,
                                                             (VisualizationTree)command.VisualizationTree);
            }
        }
    }
}
