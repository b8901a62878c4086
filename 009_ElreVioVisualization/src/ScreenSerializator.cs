using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using ElreVio.Visualization.Infrastructure.Details.Serialization;
using Owen.ExternalInterfaces;

namespace ElreVio.Visualization
{
    /// <summary>The binary form of a screen document (the data a screen keeps in a binary save).</summary>
    internal sealed class ScreenSerializator
    {
        internal static byte[] Serialize(ScreenDrawingDocument document)
        {
            using (var stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, document);
                return stream.ToArray();
            }
        }

        /// <summary>The document of the data, or null when the data holds none.</summary>
        internal ScreenDrawingDocument Deserialize(byte[] data, IHostContract host)
        {
            using (var stream = new MemoryStream(data))
            {
                try
                {
                    return new BinaryFormatter { Binder = new SymbolsSerializationBinder() }.Deserialize(stream) as ScreenDrawingDocument;
                }
                catch (SerializationException)
                {
                    return null;
                }
            }
        }
    }
}
