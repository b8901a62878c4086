/*
 * Stores a PropertyEnumSnapshot with its enum type name encoded as an integer code. From maps the
 * two supported names, "BindingVariableType" and "BooleanEnum", to PropertyEnumDiscriminator
 * codes, and CreatePropertySnapshot maps the code back to the same name.
 */
using ElreVio.Visualization.Elements.ElementProperties;
using ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels.ElementProperties;
using System;

namespace ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.ElementProperties
{
    public class PropertyEnumStoreModel : BaseElementPropertyStoreModel
    {
        public ElementPropertyStoreModel? ElementProperty { get; init; }

        public object? Value { get; init; }

        public int Type { get; init; }


        public override int Discriminator => 5;

        /// <summary>
        /// Throws NotSupportedException for any TypeName other than the two handled, so saving
        /// fails for enum properties of other types.
        /// </summary>
        internal static PropertyEnumStoreModel From(PropertyEnumSnapshot snapshot)
        {
            return new PropertyEnumStoreModel
            {
                ElementProperty = ElementPropertyStoreModel.From(snapshot.ElementPropertySnapshot),
                Value = snapshot.Value,
                Type = snapshot.TypeName switch
                {
                    "BindingVariableType" => (int)PropertyEnumDiscriminator.BindingVariableType,
                    "BooleanEnum" => (int)PropertyEnumDiscriminator.Boolean,
                    _ => throw new NotSupportedException(),
                }
            };
        }

        public PropertyEnumSnapshot CreatePropertySnapshot()
        {
            ElementPropertySnapshot elementPropertySnapshot = ElementProperty!.CreatePropertySnapshot();
            object? value = Value;
            // Enum.ToObject does not reject undefined values, so a stored code outside the two
            // known members falls to the default arm and throws. For example, a stored Boolean
            // code restores the TypeName "BooleanEnum".
            return (PropertyEnumDiscriminator)Enum.ToObject(typeof(PropertyEnumDiscriminator), Type) switch
            {
                PropertyEnumDiscriminator.BindingVariableType => new PropertyEnumSnapshot(elementPropertySnapshot, value, "BindingVariableType"),
                PropertyEnumDiscriminator.Boolean => new PropertyEnumSnapshot(elementPropertySnapshot, value, "BooleanEnum"),
                _ => throw new NotSupportedException(),
            };
        }
    }
}
