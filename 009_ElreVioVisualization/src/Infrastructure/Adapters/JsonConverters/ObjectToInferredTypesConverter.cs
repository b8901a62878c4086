/*
 * Turns JSON values read into object slots into plain CLR values instead of leaving them as
 * JsonElement, and writes objects by their runtime type.
 */
using System;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace ElreVio.Visualization.Infrastructure.Adapters.JsonConverters;

public sealed class ObjectToInferredTypesConverter : JsonConverter<object>
{
    /// <summary>
    /// Numbers become long when they fit and float otherwise, so 42 reads as long 42 and 2.5 reads
    /// as float 2.5f. Strings that parse as ISO 8601 dates become DateTime. Objects, arrays and
    /// other tokens become a cloned JsonElement, which outlives the parsed document.
    /// </summary>
    public override object Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) =>
        reader.TokenType switch
        {
            JsonTokenType.True => true,
            JsonTokenType.False => false,
            JsonTokenType.Number => TryReadInt64(reader, out long longValue) ? (object)longValue : reader.GetSingle(),
            JsonTokenType.String => TryReadDateTime(reader, out DateTime dateTimeValue) ? dateTimeValue : reader.GetString()!,
            _ => JsonDocument.ParseValue(ref reader).RootElement.Clone()
        };

    public override void Write(Utf8JsonWriter writer, object objectToWrite, JsonSerializerOptions options) =>
        JsonSerializer.Serialize(writer, objectToWrite, objectToWrite.GetType(), options);

    /// <summary>
    /// The reader is taken by value, so probing works on a copy and leaves the caller's reader
    /// untouched.
    /// </summary>
    private static bool TryReadDateTime(Utf8JsonReader reader, out DateTime dateTime)
    {
        dateTime = default;
        try
        {
            if (!reader.TryGetDateTime(out DateTime value))
                return false;

            dateTime = value;
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    private static bool TryReadInt64(Utf8JsonReader reader, out long value)
    {
        value = 0L;
        try
        {
            if (!reader.TryGetInt64(out long longValue))
                return false;

            value = longValue;
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }
}
