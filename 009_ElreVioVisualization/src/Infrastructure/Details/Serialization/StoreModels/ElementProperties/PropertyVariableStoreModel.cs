/*
 * Store model for a boolean property that can be bound to a variable, with discriminator 3. It
 * flattens PropertyValueObject<bool> into BoolValue and VariableId and rebuilds it on the way
 * back.
 */
using ElreVio.Visualization.Elements.ElementProperties;

namespace ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels.ElementProperties
{
    public class PropertyVariableStoreModel : BaseElementPropertyStoreModel
    {
        public ElementPropertyStoreModel ElementProperty
        {
            get;
            init;
        }

        /// <summary>
        /// The bool part of the flattened value object.
        /// </summary>
        public bool BoolValue
        {
            get;
            init;
        }

        /// <summary>
        /// The variable part of the flattened value object.
        /// </summary>
        public System.Guid VariableId
        {
            get;
            init;
        }

        public override int Discriminator
            => 3;

        internal static PropertyVariableStoreModel From(PropertyVariableSnapshot snapshot)
            => new()
            {
                ElementProperty = ElementPropertyStoreModel.From(snapshot.ElementPropertySnapshot),
                BoolValue = snapshot.PropertyValue.Value,
                VariableId = snapshot.PropertyValue.VariableId
            };

        /// <summary>
        /// Needs ElementProperty to be set; if it is null, the call throws NullReferenceException
        /// before the value object is built.
        /// </summary>
        public PropertyVariableSnapshot CreatePropertySnapshot()
            => new(ElementProperty.CreatePropertySnapshot(), new PropertyValueObject<bool>(BoolValue, VariableId));
    }
}
