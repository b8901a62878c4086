/*
 * Stores a property validator chain as a linked list. Each node keeps the validator kind as a
 * PropertyValidatorDiscriminator integer, mapped from the snapshot's TypeName through
 * PropertyValidatorTranslator, plus an optional next node.
 */
using System;
using ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization;

namespace ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels
{
    public class PropertyValidatorStoreModel
    {
        public int Type
        {
            get;
            init;
        }
        public PropertyValidatorStoreModel NextValidator
        {
            get;
            init;
        }

        /// <summary>
        /// Recurses along NextValidator until it is null, so a chain of three validators becomes
        /// three nested store models.
        /// </summary>
        internal static PropertyValidatorStoreModel From(ValidatorSnapshot snapshot)
            => new()
            {
                Type = (int) PropertyValidatorTranslator.To(snapshot.TypeName),
                NextValidator = snapshot.NextValidator == null ? null : From(snapshot.NextValidator)
            };

        /// <summary>
        /// Maps the integer back to a type name through the translator and rebuilds the chain in
        /// the same order.
        /// </summary>
        public ValidatorSnapshot CreateValidatorSnapshot()
            => new(PropertyValidatorTranslator.From((PropertyValidatorDiscriminator) Enum.ToObject(typeof(PropertyValidatorDiscriminator), Type)),
                   NextValidator?.CreateValidatorSnapshot());
    }
}
