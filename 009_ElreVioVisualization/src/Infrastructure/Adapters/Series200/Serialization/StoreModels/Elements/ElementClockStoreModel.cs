/*
 * Stores a clock element as its shared element model plus property store models, with
 * Discriminator 3. From converts the snapshot, and CreateElementSnapshot rebuilds it under the
 * translator's "ElementClock" key.
 */
using System.Linq;
using ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels.ElementProperties;

namespace ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements;

public class ElementClockStoreModel : BaseElementStoreModel
{
    public ElementStoreModel ElementModel { get; init; }
    public BaseElementPropertyStoreModel[] Properties { get; init; }

    public override int Discriminator => 3;

    internal static ElementClockStoreModel From(ControlElementSnapshot snapshot)
    {
        return new ElementClockStoreModel
        {
            ElementModel = ElementStoreModel.From(snapshot.ElementSnapshot),
            Properties = snapshot.Properties.Select(ScreenDocumentTranslator.To).ToArray()
        };
    }

    public ControlElementSnapshot CreateElementSnapshot()
    {
        return new ControlElementSnapshot(
            "ElementClock",
            ElementModel.CreateElementSnapshot(),
            Properties.Select(ScreenDocumentTranslator.From)
        );
    }
}
