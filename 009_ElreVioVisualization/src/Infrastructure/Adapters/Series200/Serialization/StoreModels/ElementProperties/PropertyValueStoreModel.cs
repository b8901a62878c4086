/*
 * Flattens a PropertyValueSnapshot's PropertyValueObject<int> into a plain int and a variable id
 * for storage, and rebuilds the object from those two fields.
 */
using ElreVio.Visualization.Elements.ElementProperties;
using ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels.ElementProperties;
using System;

namespace ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.ElementProperties
{
    public class PropertyValueStoreModel : BaseElementPropertyStoreModel
    {
        public ElementPropertyStoreModel? ElementProperty { get; init; }

        public int IntValue { get; init; }

        public Guid VariableId { get; init; }


        public override int Discriminator => 1;

        internal static PropertyValueStoreModel From(PropertyValueSnapshot snapshot)
        {
            return new PropertyValueStoreModel
            {
                ElementProperty = ElementPropertyStoreModel.From(snapshot.ElementPropertySnapshot),
                IntValue = snapshot.PropertyValue.Value,
                VariableId = snapshot.PropertyValue.VariableId
            };
        }

        /// <summary>
        /// Both fields are passed back as stored, so the int and the id are restored together, even
        /// when one of them holds its default (0 or an empty Guid).
        /// </summary>
        public PropertyValueSnapshot CreatePropertySnapshot() =>
            new(ElementProperty!.CreatePropertySnapshot(),
                new PropertyValueObject<int>(IntValue,
                                             VariableId));

    }
}
