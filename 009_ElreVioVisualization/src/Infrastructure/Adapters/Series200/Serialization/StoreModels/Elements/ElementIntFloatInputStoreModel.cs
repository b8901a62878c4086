/*
 * Keeps an ElementIntFloatInput control element in serializable form: its base ElementStoreModel,
 * plus its properties translated one by one to store models by ScreenDocumentTranslator.
 */
using ElreVio.Visualization.Elements.Elements;
using ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels.ElementProperties;
using System.Linq;

namespace ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements
{
    public class ElementIntFloatInputStoreModel : BaseElementStoreModel
    {
        public ElementStoreModel? ElementModel { get; init; }

        public BaseElementPropertyStoreModel[]? Properties { get; init; }

        public override int Discriminator => 6;

        internal static ElementIntFloatInputStoreModel From(ControlElementSnapshot snapshot)
        {
            return new ElementIntFloatInputStoreModel
            {
                ElementModel = ElementStoreModel.From(snapshot.ElementSnapshot),
                Properties = snapshot.Properties.Select(ScreenDocumentTranslator.To).ToArray()
            };
        }

        /// <summary>
        /// The nameof string "ElementIntFloatInput" labels the rebuilt snapshot. Properties go back
        /// through the translator lazily, when the sequence is enumerated, so Properties must be
        /// set.
        /// </summary>
        public ControlElementSnapshot CreateElementSnapshot() =>
            new(
                nameof(ElementIntFloatInput),
                ElementModel!.CreateElementSnapshot(),
                Properties!.Select(ScreenDocumentTranslator.From));
    }
}
