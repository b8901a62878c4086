/*
 * Produces UTF-8 JSON bytes for every loop in the visualization tree, as a JSON array of
 * LoopStoreModel items that DeserializeSymbolsAsJsonCommandProcessor reads back.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json;
using ElreVio.Visualization.ApplicationLayer;
using ElreVio.Visualization.Helper;
using ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels.LoopAggregate;
using ElreVio.Visualization.Presenters;

namespace ElreVio.Visualization.Infrastructure.Details.Serialization
{
    public sealed class SerializeSymbolsAsJsonCommandProcessor : ISerializeCommandProcessor
    {
        private readonly JsonSerializerOptions _serializerOptions;

        internal SerializeSymbolsAsJsonCommandProcessor(JsonSerializerOptions serializerOptions)
        {
            _serializerOptions = serializerOptions;
        }

        public IEnumerable<byte> Handle(SerializeCommand command)
        {
            // GetAllTreeNodeDescriptions flattens the tree, and OfType keeps only LoopViewModel
            // nodes. Screens are therefore written only through their loop's store model, and a
            // tree without loops serializes to an empty array.
            var loopStoreModels = command.VisualizationTree
                                         .TreeNodeDescriptions.GetAllTreeNodeDescriptions().OfType<LoopViewModel>()
                                         .Select(item => item.CreateLoopStoreModel()).ToList();
            var json = JsonSerializer.Serialize(loopStoreModels, _serializerOptions);

            return Encoding.UTF8.GetBytes(json);
        }
    }
}
