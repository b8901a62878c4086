/*
 * Stores a parameter type description as two parallel arrays, Value for item texts and Index for
 * their numeric indices, plus a format version. From always writes version 1. Loading version 1
 * pairs the arrays position by position. Loading version 0 ignores Index and derives each index
 * from the item's position through fixed tables chosen by the type's Name.
 */
namespace UniversalInputOutputModule.Serialization;

using System;
using System.Linq;

using Owen.ProgrammableRelay;

/// <summary>Модель описания типа параметра для сохранения.</summary>
public class ParameterTypeDescriptionStoreModel
{
    /// <summary>
    /// Written into every saved record. Data without a Version property deserializes with the int
    /// default 0 and takes the position-based path.
    /// </summary>
    private const int CurrentVersion = 1;
    /// <summary>Имя типа для вывода на интерфейс.</summary>
    public string DisplayName { get; init; }

    /// <summary>Внутреннее имя типа.</summary>
    public string Type { get; init; }

    /// <summary>Внутреннее имя параметра.</summary>
    public string Name { get; init; }

    /// <summary>Значение на которое ссылается индекс.</summary>
    public string[] Value { get; init; }

    /// <summary>Коллекция индексов.</summary>
    public int[] Index { get; init; }

    /// <summary>Версия модели.</summary>
    public int Version { get; init; }

    internal static ParameterTypeDescriptionStoreModel From(ParameterTypeDescription m)
    {
        // Both arrays are filled from the same TypeValues in the same order, which lets version 1
        // loading zip them back together by position.
        return new ParameterTypeDescriptionStoreModel
               {
                   Name = m.Name,
                   DisplayName = m.DisplayName,
                   Type = m.Type,
                   Value = m.TypeValues.Select(item => item.Value).ToArray(),
                   Index = m.TypeValues.Select(item => item.Index).ToArray(),
                   Version = CurrentVersion
               };
    }

    /// <summary>Создает дескриптор модели описания типа.</summary>
    internal ParameterTypeDescription CreateParameterTypeDescription()
    {
        // Version 1 needs Index to be at least as long as Value, otherwise indexing throws. Any
        // version other than 0 or 1 throws NotSupportedException.
        return Version switch
               {
                   0 => new ParameterTypeDescription
                        {
                            Name = Name,
                            DisplayName = DisplayName,
                            Type = Type,
                            TypeValues = Value.Select((v, i) => new ItemEnum { Value = v, Index = GetIndex(i, Name) }).ToList()
                        },
                   1 => new ParameterTypeDescription
                        {
                            Name = Name,
                            DisplayName = DisplayName,
                            Type = Type,
                            TypeValues = Value.Select((v, i) => new ItemEnum { Value = v, Index = Index[i] }).ToList()
                        },
                   _ => throw new NotSupportedException()
               };
    }

    private static int GetIndex(int arrayIndex, string typeName)
    {
        // Names match exactly and case-sensitively. Four Russian names and SensorType have tables;
        // any other type keeps its position as the index, so position 2 stays 2.
        return typeName switch
               {
                   "Тип датчика"                    => GetSensorTypeIndex(arrayIndex),
                   "Тип выходного сигнала"          => GetOutputTypeIndex(arrayIndex),
                   "Измеряемая величина"            => GetMeasuredValueIndex(arrayIndex),
                   "Нормировочная температура"      => GetNormalizingTemperatureIndex(arrayIndex),
                   "SensorType"                     => GetExtensionModuleSensorTypeIndex(arrayIndex),
                   _                                => arrayIndex
               };
    }

    private static int GetSensorTypeIndex(int arrayIndex)
    {
        // Position 0 maps to 0 and position 1 to 14. Positions outside the table throw
        // NotSupportedException rather than IndexOutOfRangeException.
        int[] indexes = [0, 14, 11, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37, 38];
        if (arrayIndex < 0 || arrayIndex >= indexes.Length)
        {
            throw new NotSupportedException();
        }

        return indexes[arrayIndex];
    }

    private static int GetOutputTypeIndex(int arrayIndex)
    {
        // Two-entry table: position 0 gives 1 and position 1 gives 2.
        int[] indexes = [1, 2];
        if (arrayIndex < 0 || arrayIndex >= indexes.Length)
        {
            throw new NotSupportedException();
        }

        return indexes[arrayIndex];
    }

    private static int GetMeasuredValueIndex(int arrayIndex)
    {
        // Same mapping as GetOutputTypeIndex, kept separately for its own type name.
        int[] indexes = [1, 2];
        if (arrayIndex < 0 || arrayIndex >= indexes.Length)
        {
            throw new NotSupportedException();
        }

        return indexes[arrayIndex];
    }

    private static int GetNormalizingTemperatureIndex(int arrayIndex)
    {
        // Three entries, so position 3 or higher throws.
        int[] indexes = [18, 20, 25];
        if (arrayIndex < 0 || arrayIndex >= indexes.Length)
        {
            throw new NotSupportedException();
        }

        return indexes[arrayIndex];
    }

    private static int GetExtensionModuleSensorTypeIndex(int arrayIndex)
    {
        // Position 0 gives 3, and positions 1 and 2 give 1 and 2. From position 3 on, the index is
        // the position plus one.
        int[] indexes = [3, 1, 2, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27];
        if (arrayIndex < 0 || arrayIndex >= indexes.Length)
        {
            throw new NotSupportedException();
        }

        return indexes[arrayIndex];
    }
}
