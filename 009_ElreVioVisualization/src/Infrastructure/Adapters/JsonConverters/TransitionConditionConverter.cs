/*
 * Turns JSON objects into transition condition store models. It reads their integer Discriminator,
 * maps it to the button-event or variable condition type, and deserializes the raw object as that
 * type. Writing serializes whatever concrete condition is passed in.
 */
using ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels.LoopAggregate;
using ElreVio.Visualization.Properties;
using System;
using System.Text.Json;

namespace ElreVio.Visualization.Infrastructure.Adapters.JsonConverters;

public sealed class TransitionConditionConverter : System.Text.Json.Serialization.JsonConverter<BaseTransitionConditionStoreModel>
{
    internal TransitionConditionConverter()
    {
    }

    public override BaseTransitionConditionStoreModel Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        // Any token other than the start of an object, such as an array, is rejected.
        if (reader.TokenType != JsonTokenType.StartObject)
        {
            throw new JsonException();
        }
        using JsonDocument document = JsonDocument.ParseValue(ref reader);
        // Without a discriminator the concrete condition type cannot be chosen, so the payload is
        // rejected.
        if (!document.RootElement.TryGetProperty("Discriminator", out var discriminator))
        {
            throw new JsonException();
        }
        // Only button-event and variable conditions are mapped; any other number throws, with that
        // value formatted into the message.
        Type resultType = (TransitionConditionDiscriminator)discriminator.GetInt32() switch
        {
            TransitionConditionDiscriminator.ButtonEvent => typeof(ButtonEventConditionStoreModel),
            TransitionConditionDiscriminator.Variable => typeof(VariableConditionStoreModel),
            var other => throw new JsonException(string.Format(Resources.Json_TransitionConditionDiscriminatorNotDefine, other)),
        };
        // Deserializing as the concrete type keeps this base-type converter from handling the same
        // object again.
        return (BaseTransitionConditionStoreModel)JsonSerializer.Deserialize(document.RootElement.GetRawText(), resultType, options);
    }

    public override void Write(Utf8JsonWriter writer, BaseTransitionConditionStoreModel value, JsonSerializerOptions options)
        => JsonSerializer.Serialize<object>(writer, value, options);
}
