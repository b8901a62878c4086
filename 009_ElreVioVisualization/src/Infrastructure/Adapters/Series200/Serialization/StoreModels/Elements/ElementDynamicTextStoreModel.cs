/*
 * Stores an ElementDynamicText control element as its shared ElementStoreModel plus an array of
 * polymorphic property store models, each converted through ScreenDocumentTranslator.
 */
using ElreVio.Visualization.Elements.Elements;
using ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels.ElementProperties;
using System.Linq;

namespace ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements
{
    public class ElementDynamicTextStoreModel : BaseElementStoreModel
    {
        public ElementStoreModel? ElementModel { get; init; }

        public BaseElementPropertyStoreModel[]? Properties { get; init; }

        public override int Discriminator => 5;

        internal static ElementDynamicTextStoreModel From(ControlElementSnapshot snapshot)
        {
            return new ElementDynamicTextStoreModel
            {
                ElementModel = ElementStoreModel.From(snapshot.ElementSnapshot),
                Properties = snapshot.Properties.Select(ScreenDocumentTranslator.To).ToArray()
            };
        }

        /// <summary>
        /// Rebuilds the snapshot under the type name "ElementDynamicText". Select is deferred, so
        /// properties are translated only when the sequence is enumerated, and a null Properties
        /// array throws ArgumentNullException.
        /// </summary>
        public ControlElementSnapshot CreateElementSnapshot() =>
            new(
                nameof(ElementDynamicText),
                ElementModel!.CreateElementSnapshot(),
                Properties!.Select(ScreenDocumentTranslator.From));
    }
}
