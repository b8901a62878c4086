/*
 * Lets object-typed properties round-trip through System.Text.Json as plain values rather than
 * JsonElement. Read picks a CLR type for primitive tokens and falls back to a detached JsonElement
 * for everything else. Write serializes by the value's runtime type.
 */
using System;

namespace UniversalInputOutputModule.Serialization;

using System.Text.Json;
using System.Text.Json.Serialization;

/// <summary>Конвертер для анализа типа простых объектов.</summary>
public sealed class ObjectToInferredTypesConverter : JsonConverter<object>
{
    /// <summary>Чтение значения.</summary>
    /// <param name="reader">Сериализатор.</param>
    /// <param name="typeToConvert">Тип конвертируемого значения.</param>
    /// <param name="options">Параметры сериализации.</param>
    /// <returns>Объект или анализируемый тип.</returns>
    public override object Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        switch (reader.TokenType)
        {
            case JsonTokenType.True:
                return true;

            case JsonTokenType.False:
                return false;

            // Numbers are tried as Int32, then Int64, then Single: 42 gives int, 3000000000 gives
            // long, and 1.5 fails both integer reads and gives float.
            case JsonTokenType.Number:
                if (TryReadInt32(reader, out int intValue))
                {
                    return intValue;
                }

                if (TryReadInt64(reader, out long longValue))
                {
                    return longValue;
                }

                return reader.GetSingle();

            case JsonTokenType.String:
                // Strings in a format that TryGetDateTime accepts become DateTime; any other text
                // is returned as a string.
                if (TryReadDateTime(reader, out DateTime dateTimeValue))
                {
                    return dateTimeValue;
                }

                return reader.GetString();
        }

        // Object and array tokens, and any other kind not handled above, land here. Clone copies
        // the element so it stays valid after the parsed document is gone.
        return JsonDocument.ParseValue(ref reader).RootElement.Clone();
    }

    /// <summary>Запись значения.</summary>
    /// <param name="writer">Сериализатор.</param>
    /// <param name="objectToWrite">Объект для записи.</param>
    /// <param name="options">Параметры сериализации.</param>
    public override void Write(Utf8JsonWriter writer, object objectToWrite, JsonSerializerOptions options)
    {
        // Passing GetType() instead of object makes the serializer use the concrete type's
        // contract, so a boxed int is written as a number.
        JsonSerializer.Serialize(writer, objectToWrite, objectToWrite.GetType(), options);
    }

    /// <summary>
    /// The reader is a struct passed by value, so this helper and the two below work on a copy and
    /// leave the caller's position untouched. The catch turns any exception from the Try call into
    /// false.
    /// </summary>
    private static bool TryReadDateTime(Utf8JsonReader reader, out DateTime dateTime)
    {
        dateTime = default;
        try
        {
            if (!reader.TryGetDateTime(out DateTime innerDateTime))
            {
                return false;
            }

            dateTime = innerDateTime;
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    private static bool TryReadInt64(Utf8JsonReader reader, out long value)
    {
        value = 0;
        try
        {
            if (!reader.TryGetInt64(out long innerValue))
            {
                return false;
            }

            value = innerValue;
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    private static bool TryReadInt32(Utf8JsonReader reader, out int value)
    {
        value = 0;
        try
        {
            if (!reader.TryGetInt32(out int innerValue))
            {
                return false;
            }

            value = innerValue;
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }
}
