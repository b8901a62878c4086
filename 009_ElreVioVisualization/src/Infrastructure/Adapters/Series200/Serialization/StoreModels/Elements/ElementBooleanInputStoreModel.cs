/*
 * Stores a boolean input element as its shared element model plus an array of property store
 * models, with Discriminator 1. From fills both parts through ElementStoreModel and the
 * translator's property overload, and CreateElementSnapshot reverses that path.
 */
using System.Linq;
using ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels.ElementProperties;

namespace ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements;

public class ElementBooleanInputStoreModel : BaseElementStoreModel
{
    public ElementStoreModel ElementModel { get; init; }
    public BaseElementPropertyStoreModel[] Properties { get; init; }

    public override int Discriminator => 1;

    internal static ElementBooleanInputStoreModel From(ControlElementSnapshot snapshot)
    {
        return new ElementBooleanInputStoreModel
        {
            ElementModel = ElementStoreModel.From(snapshot.ElementSnapshot),
            Properties = snapshot.Properties.Select(ScreenDocumentTranslator.To).ToArray()
        };
    }

    public ControlElementSnapshot CreateElementSnapshot()
    {
        return new ControlElementSnapshot(
            "ElementBooleanInput",
            ElementModel.CreateElementSnapshot(),
            Properties.Select(ScreenDocumentTranslator.From)
        );
    }
}
