/*
 * Stores a combo box element as its shared element model plus property store models, with
 * Discriminator 4. From converts the snapshot, and CreateElementSnapshot rebuilds it under the
 * translator's "ElementComboBox" key.
 */
using System.Linq;
using ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels.ElementProperties;

namespace ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements;

public class ElementComboBoxStoreModel : BaseElementStoreModel
{
    public ElementStoreModel ElementModel { get; init; }
    public BaseElementPropertyStoreModel[] Properties { get; init; }

    public override int Discriminator => 4;

    internal static ElementComboBoxStoreModel From(ControlElementSnapshot snapshot)
    {
        return new ElementComboBoxStoreModel
        {
            ElementModel = ElementStoreModel.From(snapshot.ElementSnapshot),
            Properties = snapshot.Properties.Select(ScreenDocumentTranslator.To).ToArray()
        };
    }

    public ControlElementSnapshot CreateElementSnapshot()
    {
        return new ControlElementSnapshot(
            "ElementComboBox",
            ElementModel.CreateElementSnapshot(),
            Properties.Select(ScreenDocumentTranslator.From)
        );
    }
}
