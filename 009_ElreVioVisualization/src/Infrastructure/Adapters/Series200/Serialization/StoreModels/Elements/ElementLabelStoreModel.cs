/*
 * Holds an ElementLabel control element as an ElementStoreModel plus translated property store
 * models, and converts it back to a ControlElementSnapshot.
 */
using ElreVio.Visualization.Elements.Elements;
using ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels.ElementProperties;
using System.Linq;

namespace ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements
{
    public class ElementLabelStoreModel : BaseElementStoreModel
    {
        public ElementStoreModel? ElementModel { get; init; }

        public BaseElementPropertyStoreModel[]? Properties { get; init; }

        public override int Discriminator => 7;

        /// <summary>
        /// ToArray materializes the translated properties, so the stored array is fixed at save
        /// time.
        /// </summary>
        internal static ElementLabelStoreModel From(ControlElementSnapshot snapshot)
        {
            return new ElementLabelStoreModel
            {
                ElementModel = ElementStoreModel.From(snapshot.ElementSnapshot),
                Properties = snapshot.Properties.Select(ScreenDocumentTranslator.To).ToArray()
            };
        }

        /// <summary>
        /// Names the snapshot "ElementLabel". The translation of properties back is deferred until
        /// the sequence is read.
        /// </summary>
        public ControlElementSnapshot CreateElementSnapshot() =>
            new(
                nameof(ElementLabel),
                ElementModel!.CreateElementSnapshot(),
                Properties!.Select(ScreenDocumentTranslator.From));
    }
}
