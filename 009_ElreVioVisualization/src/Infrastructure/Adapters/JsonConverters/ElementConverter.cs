/*
 * Reads and writes element store models polymorphically. Read buffers the JSON object, maps its
 * integer "Discriminator" property through ElementDiscriminator to one concrete store model type,
 * and deserializes the buffered text as that type with the same options. Write serializes by
 * runtime type.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements;

namespace ElreVio.Visualization.Infrastructure.Adapters.JsonConverters;

public sealed class ElementConverter : JsonConverter<BaseElementStoreModel>
{
    internal ElementConverter()
    { }

    public override BaseElementStoreModel Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        if (reader.TokenType != JsonTokenType.StartObject)
            throw new JsonException();

        // ParseValue consumes the whole object from the reader, as a converter must, so the
        // discriminator can be read before the type is chosen.
        using (JsonDocument document = JsonDocument.ParseValue(ref reader))
        {
            if (!document.RootElement.TryGetProperty("Discriminator", out JsonElement discriminator))
                throw new JsonException();

            // A non-numeric discriminator makes GetInt32 throw, and the enum cast does not check
            // range, so unknown codes reach the default arm and raise JsonException.
            ElementDiscriminator elementDiscriminator = (ElementDiscriminator)discriminator.GetInt32();
            Type type = elementDiscriminator switch
            {
                ElementDiscriminator.ElementBooleanInput => typeof(ElementBooleanInputStoreModel),
                ElementDiscriminator.ElementLabel => typeof(ElementLabelStoreModel),
                ElementDiscriminator.ElementButton => typeof(ElementButtonStoreModel),
                ElementDiscriminator.ElementClock => typeof(ElementClockStoreModel),
                ElementDiscriminator.ElementComboBox => typeof(ElementComboBoxStoreModel),
                ElementDiscriminator.ElementDynamicText => typeof(ElementDynamicTextStoreModel),
                ElementDiscriminator.ElementIntFloat => typeof(ElementIntFloatInputStoreModel),
                _ => throw new JsonException(string.Format(Properties.Resources.Json_TransitionConditionDiscriminatorNotDefine, elementDiscriminator)),
            };
            return (BaseElementStoreModel)JsonSerializer.Deserialize(document.RootElement.GetRawText(), type, options)!;
        }
    }

    /// <summary>
    /// Serializing as object uses the runtime type, so the concrete model's own properties are
    /// written, Discriminator included.
    /// </summary>
    public override void Write(Utf8JsonWriter writer, BaseElementStoreModel value, JsonSerializerOptions options) =>
        JsonSerializer.Serialize<object>(writer, value, options);
}
