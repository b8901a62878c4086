/*
 * Holds a metadata variable's name, type, register and comment for JSON, converting the type to
 * int and back.
 */
using System;
using ElreVio.InterfaceRs485.Models;

namespace ElreVio.InterfaceRs485.Adapters;

internal sealed class VariableMetaDataStoreModel
{
	public string Name { get; init; }
	/// <summary>
	/// Restored with Enum.ToObject, which does not reject undefined numbers.
	/// </summary>
	public int DataType { get; init; }
	public uint Register { get; init; }
	public string Comment { get; init; }

	internal static VariableMetaDataStoreModel From(DeviceMetaDataVariable m)
	{
		return new VariableMetaDataStoreModel
		{
			Name = m.VariableName,
			Comment = m.Comment,
			DataType = (int)m.VariableDataType,
			Register = m.VariableRegister
		};
	}

	public DeviceMetaDataVariable CreateDeviceMetaDataVariable()
	{
		return new DeviceMetaDataVariable(
				Name,
				(Owen.ProgrammableRelay.VariableType)Enum.ToObject(typeof(Owen.ProgrammableRelay.VariableType), DataType),
				Register,
				Comment
				);
	}
}
