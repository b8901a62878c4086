/*
 * Copies a PropertyDecimalPlacesSnapshot's element property, Value and Auto flag into a
 * serializable shape, and rebuilds the snapshot from them.
 */
using ElreVio.Visualization.Elements.ElementProperties;
using ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels.ElementProperties;

namespace ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.ElementProperties
{
    public class PropertyDecimalPlacesStoreModel : BaseElementPropertyStoreModel
    {
        public ElementPropertyStoreModel? ElementProperty { get; init; }

        /// <summary>
        /// Because it is object-typed, after a JSON round trip it comes back as whatever the
        /// serializer's object handling yields, not necessarily the type that was stored.
        /// </summary>
        public object? Value { get; init; }

        public bool Auto { get; init; }


        public override int Discriminator => 7;

        internal static PropertyDecimalPlacesStoreModel From(PropertyDecimalPlacesSnapshot snapshot)
        {
            return new PropertyDecimalPlacesStoreModel
            {
                ElementProperty = ElementPropertyStoreModel.From(snapshot.ElementPropertySnapshot),
                Value = snapshot.Value,
                Auto = snapshot.Auto
            };
        }

        /// <summary>
        /// Requires ElementProperty to be set; a null one throws NullReferenceException.
        /// </summary>
        public PropertyDecimalPlacesSnapshot CreatePropertySnapshot() =>
            new(ElementProperty!.CreatePropertySnapshot(),
                Value,
                Auto);
    }
}
