/*
 * Stores a button element as its shared element model plus property store models, with
 * Discriminator 2. From converts the snapshot, and CreateElementSnapshot rebuilds it under the
 * name "ElementButton", the translator's key.
 */
using System.Linq;
using ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels.ElementProperties;

namespace ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements;

public sealed class ElementButtonStoreModel : BaseElementStoreModel
{
    public ElementStoreModel ElementModel { get; init; }
    public BaseElementPropertyStoreModel[] Properties { get; init; }

    public override int Discriminator => 2;

    internal static ElementButtonStoreModel From(ControlElementSnapshot snapshot)
    {
        return new ElementButtonStoreModel
        {
            ElementModel = ElementStoreModel.From(snapshot.ElementSnapshot),
            Properties = snapshot.Properties.Select(ScreenDocumentTranslator.To).ToArray()
        };
    }

    public ControlElementSnapshot CreateElementSnapshot()
    {
        return new ControlElementSnapshot(
            "ElementButton",
            ElementModel.CreateElementSnapshot(),
            Properties.Select(ScreenDocumentTranslator.From)
        );
    }
}
