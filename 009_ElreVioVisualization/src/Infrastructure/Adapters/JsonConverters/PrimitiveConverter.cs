/*
 * Reads polymorphic primitive store models from JSON: it looks up the integer Discriminator
 * property, then deserializes the same object as the matching concrete type. Writing serializes
 * whatever concrete primitive it is given.
 */
using ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements.Primitives;
using ElreVio.Visualization.Properties;
using System;
using System.Text.Json;

namespace ElreVio.Visualization.Infrastructure.Adapters.JsonConverters;

public sealed class PrimitiveConverter : System.Text.Json.Serialization.JsonConverter<BasePrimitiveStoreModel>
{
    internal PrimitiveConverter()
    {
    }

    public override BasePrimitiveStoreModel Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        if (reader.TokenType != JsonTokenType.StartObject)
        {
            throw new JsonException();
        }
        using JsonDocument document = JsonDocument.ParseValue(ref reader);
        // The whole object is buffered first, so the discriminator is found wherever it sits among
        // the properties.
        if (!document.RootElement.TryGetProperty("Discriminator", out var discriminator))
        {
            throw new JsonException();
        }
        // Only text and custom-path primitives are mapped; any other number throws, with that
        // value formatted into the message.
        Type resultType = (PrimitiveDiscriminator)discriminator.GetInt32() switch
        {
            PrimitiveDiscriminator.TextPrimitive => typeof(TextPrimitiveStoreModel),
            PrimitiveDiscriminator.CustomPath => typeof(CustomPathPrimitiveStoreModel),
            var other => throw new JsonException(string.Format(Resources.Json_ElementPrimitiveDiscriminatorNotDefine, other)),
        };
        // Deserializing as the concrete type rather than the base type keeps this converter from
        // being entered again for the same object.
        return (BasePrimitiveStoreModel)JsonSerializer.Deserialize(document.RootElement.GetRawText(), resultType, options);
    }

    public override void Write(Utf8JsonWriter writer, BasePrimitiveStoreModel value, JsonSerializerOptions options)
        => JsonSerializer.Serialize<object>(writer, value, options);
}
