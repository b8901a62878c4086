/*
 * Flat serializable copy of an ElementPropertySnapshot. It holds the names, description, category,
 * read-only flag, data type as an integer, default value and optional validator chain. From copies
 * a snapshot in, and CreatePropertySnapshot builds a new snapshot from the stored fields.
 */
using System;
using ElreVio.Visualization.Elements;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels.ElementProperties
{
    public class ElementPropertyStoreModel
    {
        public string Name
        {
            get;
            init;
        }

        public string DisplayName
        {
            get;
            init;
        }

        public string Description
        {
            get;
            init;
        }

        public string Category
        {
            get;
            init;
        }

        public bool IsReadOnly
        {
            get;
            init;
        }

        /// <summary>
        /// Holds the VariableType enum as its underlying integer, and CreatePropertySnapshot
        /// converts it back.
        /// </summary>
        public int DataType
        {
            get;
            init;
        }

        /// <summary>
        /// Typed as object, so with default System.Text.Json handling a deserialized value comes
        /// back as a JsonElement rather than its original CLR type.
        /// </summary>
        public object DefaultValue
        {
            get;
            init;
        }

        public PropertyValidatorStoreModel Validator
        {
            get;
            init;
        }

        /// <summary>
        /// A null validator stays null; otherwise the whole validator chain is converted
        /// recursively.
        /// </summary>
        internal static ElementPropertyStoreModel From(ElementPropertySnapshot snapshot)
            => new()
            {
                Name = snapshot.Name,
                DisplayName = snapshot.DisplayName,
                Description = snapshot.Description,
                Category = snapshot.Category,
                DataType = (int) snapshot.DataType,
                DefaultValue = snapshot.DefaultValue,
                IsReadOnly = snapshot.IsReadOnly,
                Validator = snapshot.Validator == null ? null : PropertyValidatorStoreModel.From(snapshot.Validator),
            };

        /// <summary>
        /// Enum.ToObject does no range check, so a stored DataType of 99 with no matching
        /// VariableType member becomes (VariableType)99 instead of throwing.
        /// </summary>
        public ElementPropertySnapshot CreatePropertySnapshot()
            => new(Name, DisplayName, Description,
                   Category, IsReadOnly, (VariableType) Enum.ToObject(typeof(VariableType), DataType), DefaultValue,
                   Validator?.CreateValidatorSnapshot());
    }
}
