/*
 * Flattens a PropertyDateTimeSnapshot into serializable fields and rebuilds it. From splits the
 * snapshot's Value: a bound variable descriptor is stored only as its id, and anything else is
 * stored as the raw value. CreatePropertySnapshot hands back the Guid in place of the value when
 * one is set, so a bound value returns as its id rather than as the descriptor.
 */
using ElreVio.Visualization.Elements.ElementProperties;
using ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels.ElementProperties;
using Owen.ProgrammableRelay;
using System;

namespace ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.ElementProperties
{
    public class PropertyDateTimeStoryModel : BaseElementPropertyStoreModel
    {
        public ElementPropertyStoreModel? ElementProperty { get; init; }

        public object? Value { get; init; }

        /// <summary>The bound variable's id (its place in Value is left empty); an empty Guid means none.</summary>
        public Guid VariableId { get; init; }

        /// <summary>
        /// Holds the output of DateTime.ToBinary, which keeps the Kind. FromBinary restores it;
        /// Local times are carried as UTC ticks and converted back to the reading machine's local
        /// time.
        /// </summary>
        public long DateTime { get; init; }

        public string? DisplayFormat { get; init; }

        public bool DisplayDate { get; init; }


        public override int Discriminator => 6;

        internal static PropertyDateTimeStoryModel From(PropertyDateTimeSnapshot snapshot)
        {
            return new PropertyDateTimeStoryModel
            {
                ElementProperty = ElementPropertyStoreModel.From(snapshot.ElementPropertySnapshot),
                Value = snapshot.Value is IVariableDescriptor ? null : snapshot.Value,
                VariableId = (snapshot.Value as IVariableDescriptor)?.UniqueId ?? Guid.Empty,
                DateTime = snapshot.DateTime.ToBinary(),
                DisplayFormat = snapshot.DisplayFormat,
                DisplayDate = snapshot.DisplayDate,
            };
        }

        public PropertyDateTimeSnapshot CreatePropertySnapshot() =>
            new(ElementProperty!.CreatePropertySnapshot(),
                VariableId != Guid.Empty ? VariableId : Value,
                System.DateTime.FromBinary(DateTime),
                DisplayFormat,
                DisplayDate);
    }
}
