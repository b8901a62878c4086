/*
 * Store model for a constant property with discriminator 4, pairing the property's metadata with
 * its fixed Value in both directions.
 */
using ElreVio.Visualization.Elements.ElementProperties;

namespace ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels.ElementProperties
{
    public class PropertyConstantStoreModel : BaseElementPropertyStoreModel
    {
        public ElementPropertyStoreModel ElementProperty
        {
            get;
            init;
        }

        /// <summary>
        /// Object-typed like DefaultValue, so after a JSON round trip the value's runtime type
        /// depends on the serializer options.
        /// </summary>
        public object Value
        {
            get;
            init;
        }

        public override int Discriminator
            => 4;

        internal static PropertyConstantStoreModel From(PropertyConstantSnapshot snapshot)
            => new()
            {
                ElementProperty = ElementPropertyStoreModel.From(snapshot.ElementPropertySnapshot),
                Value = snapshot.Value
            };

        /// <summary>
        /// Needs ElementProperty to be set; a JSON object without it leaves null here and throws
        /// NullReferenceException.
        /// </summary>
        public PropertyConstantSnapshot CreatePropertySnapshot()
            => new(ElementProperty.CreatePropertySnapshot(), Value);
    }
}
