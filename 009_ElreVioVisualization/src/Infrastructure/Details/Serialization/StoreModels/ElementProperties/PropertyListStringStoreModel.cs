/*
 * Store model for a list-string property with discriminator 2. From splits the snapshot's
 * PropertyValueObject<ushort> into UshortValue and VariableId and keeps the parallel key and
 * string arrays. CreatePropertySnapshot joins the two parts back into a new
 * PropertyValueObject<ushort>.
 */
using ElreVio.Visualization.Elements.ElementProperties;

namespace ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels.ElementProperties
{
    public class PropertyListStringStoreModel : BaseElementPropertyStoreModel
    {
        public ElementPropertyStoreModel ElementProperty
        {
            get;
            init;
        }

        public ushort UshortValue
        {
            get;
            init;
        }

        /// <summary>
        /// Id of the variable the value is bound to, stored beside the value because the value
        /// object is flattened into two properties.
        /// </summary>
        public System.Guid VariableId
        {
            get;
            init;
        }

        /// <summary>
        /// The key and string arrays are assigned by reference in both directions, and nothing here
        /// checks that they have equal length.
        /// </summary>
        public ushort[] StringListKeys
        {
            get;
            init;
        }

        public string[] StringlistValues
        {
            get;
            init;
        }

        public override int Discriminator
            => 2;

        internal static PropertyListStringStoreModel From(PropertyListStringSnapshot snapshot)
            => new()
            {
                ElementProperty = ElementPropertyStoreModel.From(snapshot.ElementPropertySnapshot),
                UshortValue = snapshot.PropertyValue.Value,
                VariableId = snapshot.PropertyValue.VariableId,
                StringListKeys = snapshot.StringListKeys,
                StringlistValues = snapshot.StringlistValues
            };

        /// <summary>
        /// For example, UshortValue 3 with VariableId g becomes new
        /// PropertyValueObject&lt;ushort&gt;(3, g) in the rebuilt snapshot.
        /// </summary>
        public PropertyListStringSnapshot CreatePropertySnapshot()
            => new(ElementProperty.CreatePropertySnapshot(),
                   new PropertyValueObject<ushort>(UshortValue, VariableId), StringListKeys, StringlistValues);
    }
}
