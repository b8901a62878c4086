/*
 * Reads and writes element property store models polymorphically, in the same way as the element
 * converter. Read buffers one JSON object, maps its integer "Discriminator" through
 * ElementPropertyDiscriminator to a concrete store model type, and deserializes the buffered raw
 * text as that type with the same options, so converters registered there also apply to its
 * members. Write serializes by runtime type.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels.ElementProperties;

namespace ElreVio.Visualization.Infrastructure.Adapters.JsonConverters;

public sealed class ElementPropertyConverter : JsonConverter<BaseElementPropertyStoreModel>
{
    internal ElementPropertyConverter()
    { }

    public override BaseElementPropertyStoreModel Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        if (reader.TokenType != JsonTokenType.StartObject)
            throw new JsonException();

        using (JsonDocument document = JsonDocument.ParseValue(ref reader))
        {
            // The name lookup is case-sensitive, so an object without an exact "Discriminator"
            // property is rejected with JsonException.
            if (!document.RootElement.TryGetProperty("Discriminator", out JsonElement discriminator))
                throw new JsonException();

            ElementPropertyDiscriminator propertyDiscriminator = (ElementPropertyDiscriminator)discriminator.GetInt32();
            // Four arms name Series200 store models by full namespace path. Codes with no arm,
            // including out-of-range integers that the enum cast lets through, raise
            // JsonException.
            Type type = propertyDiscriminator switch
            {
                ElementPropertyDiscriminator.PropertyConstant => typeof(PropertyConstantStoreModel),
                ElementPropertyDiscriminator.PropertyEnum => typeof(ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.ElementProperties.PropertyEnumStoreModel),
                ElementPropertyDiscriminator.PropertyListString => typeof(PropertyListStringStoreModel),
                ElementPropertyDiscriminator.PropertyValue => typeof(ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.ElementProperties.PropertyValueStoreModel),
                ElementPropertyDiscriminator.PropertyVariable => typeof(PropertyVariableStoreModel),

                ElementPropertyDiscriminator.PropertyDateTime => typeof(ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.ElementProperties.PropertyDateTimeStoryModel),
                ElementPropertyDiscriminator.PropertyDecimalPlaces => typeof(ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.ElementProperties.PropertyDecimalPlacesStoreModel),

                _ => throw new JsonException(string.Format(Properties.Resources.Json_ElementPropertyDiscriminatorNotDefine, propertyDiscriminator))
            };

            return (BaseElementPropertyStoreModel)JsonSerializer.Deserialize(document.RootElement.GetRawText(), type, options)!;
        }
    }

    /// <summary>
    /// Writing as object emits the concrete model's properties, its Discriminator among them, which
    /// Read needs to restore the type.
    /// </summary>
    public override void Write(Utf8JsonWriter writer, BaseElementPropertyStoreModel value, JsonSerializerOptions options) =>
        JsonSerializer.Serialize<object>(writer, value, options);
}
