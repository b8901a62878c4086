/*
 * Flat, serializable form of an InputOutputModelSnapshot. From copies the parameters and type
 * descriptions into arrays. CreateModelSnapshot rebuilds the snapshot and restores each stored
 * value, held as an untyped object, to the CLR type named by its parameter's type description.
 */
namespace UniversalInputOutputModule.Serialization;

using System;
using System.Collections.Generic;
using System.Linq;
using Models;

using Owen.ProgrammableRelay;

/// <summary>Модель параметров устройства для сохранения.</summary>
public class InputOutputStoreModel
{
    /// <summary>Массив параметров.</summary>
    public ParameterStoreModel[] Parameters { get; init; }

    /// <summary>Описания типа параметров.</summary>
    public ParameterTypeDescriptionStoreModel[] ParameterTypeDescriptions { get; init; }

    /// <summary>Индекс устройства.</summary>
    public int ParameterIndex { get; init; }

    internal static InputOutputStoreModel From(InputOutputModelSnapshot snapshot)
    {
        return new InputOutputStoreModel
               {
                   Parameters = snapshot.Parameters
                                        .Select(ParameterStoreModel.From)
                                        .ToArray(),
                   ParameterTypeDescriptions = snapshot.ParameterTypeProxySnapshot.TypeDescriptions
                                                       .Select(ParameterTypeDescriptionStoreModel.From)
                                                       .ToArray(),
                   ParameterIndex = snapshot.ParameterIndex
               };
    }

    internal InputOutputModelSnapshot CreateModelSnapshot()
    {
        // Type descriptions are rebuilt on their own; parameters only look up their Type names
        // through CreateTypeDictionary.
        return new InputOutputModelSnapshot(
            CreateParameterModelSnapshots(Parameters),
            new UniversalInputOutputModule.Helper.ParameterTypeProxySnapshot(ParameterTypeDescriptions.Select(item => item.CreateParameterTypeDescription())),
            ParameterIndex);
    }

    private IEnumerable<ParameterModelSnapshot> CreateParameterModelSnapshots(IEnumerable<ParameterStoreModel> storeModels)
    {
        Dictionary<string, string> types = CreateTypeDictionary();
        // Each parameter's TypeName must match a Name in ParameterTypeDescriptions, otherwise the
        // dictionary lookup throws KeyNotFoundException.
        return storeModels.Select(item => new ParameterModelSnapshot(ConvertFrom(item.ParameterValue, types[item.ParameterDescription.TypeName]),
                                                                     ConvertFrom(item.DefaultValue, types[item.ParameterDescription.TypeName]),
                                                                     item.ParameterDescription.CreateParameterDescription()));
    }

    private static object ConvertFrom(object value, string typeName)
    {
        // Matching ignores case, enum types are stored as Int32, and any other name throws
        // NotSupportedException. For example, value 7 with type "UInt16" gives (ushort)7, while
        // 300 with "Byte" makes Convert throw OverflowException.
        return typeName.ToLowerInvariant() switch
               {
                   "int32" => Convert.ToInt32(value),
                   "uint32" => Convert.ToUInt32(value),
                   "int16" => Convert.ToInt16(value),
                   "uint16" => Convert.ToUInt16(value),
                   "byte" => Convert.ToByte(value),
                   "sbyte" => Convert.ToSByte(value),
                   "enum" => Convert.ToInt32(value),
                   "single" => Convert.ToSingle(value),
                   "string" => value.ToString(),
                   _ => throw new NotSupportedException()
               };
    }

    private Dictionary<string, string> CreateTypeDictionary()
    {
        Dictionary<string, string> ptd = new ();
        foreach (ParameterTypeDescriptionStoreModel item in ParameterTypeDescriptions)
        {
            // When several descriptions share a Name, the first one's Type is kept.
            if (!ptd.ContainsKey(item.Name))
            {
                ptd.Add(item.Name, item.Type);
            }
        }

        return ptd;
    }
}
