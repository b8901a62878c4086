/*
 * JSON-storable form of one RS-485 variable. From copies a Rs485VariableSnapshot, casting
 * DataType, ReadFunction and WriteFunction to int. CreateVariableSnapshot rebuilds the snapshot
 * with the arguments in the same order.
 */
using System;
using ElreVio.InterfaceRs485.Models;
using Owen.ExternalInterfaces;
using Owen.ProgrammableRelay;

namespace ElreVio.InterfaceRs485.Adapters;

internal sealed class Rs485VariableStoreModel
{
	public Guid UniqueId { get; init; }
	public string Name { get; init; }
	/// <summary>
	/// Stored as an int, like ReadFunction and WriteFunction. Enum.ToObject restores these without
	/// validation, so a number outside the enum is kept as it is.
	/// </summary>
	public int DataType { get; init; }
	public uint Register { get; init; }
	public int RegisterCount { get; init; }
	public uint BitNumber { get; init; }
	public int ReadFunction { get; init; }
	public int WriteFunction { get; init; }
	public Guid StartReadingVariable { get; init; }
	public Guid StartWritingVariable { get; init; }
	public Guid RwStatusVariable { get; init; }
	public string Comment { get; init; }
	/// <summary>
	/// Holds the snapshot's OwnerDevice value, but the JSON key is OwnerDeviceId.
	/// </summary>
	public Guid OwnerDeviceId { get; init; }
	/// <summary>
	/// When the JSON lacks this key, the property stays null rather than false.
	/// </summary>
	public bool? WritedVariableToChanged { get; init; }

	internal static Rs485VariableStoreModel From(Rs485VariableSnapshot snapshot)
	{
		return new Rs485VariableStoreModel
		{
			UniqueId = snapshot.UniqueId,
			Name = snapshot.Name,
			DataType = (int)snapshot.DataType,
			Register = snapshot.Register,
			RegisterCount = snapshot.RegisterCount,
			BitNumber = snapshot.BitNumber,
			ReadFunction = (int)snapshot.ReadFunction,
			WriteFunction = (int)snapshot.WriteFunction,
			StartReadingVariable = snapshot.StartReadingVariable,
			StartWritingVariable = snapshot.StartWritingVariable,
			RwStatusVariable = snapshot.RwStatusVariable,
			Comment = snapshot.Comment,
			OwnerDeviceId = snapshot.OwnerDevice,
			WritedVariableToChanged = snapshot.WritedVariableToChanged
		};
	}

	/// <summary>
	/// The arguments are positional, and several share a type: swapping two Guid or two uint
	/// arguments would still compile.
	/// </summary>
	public Rs485VariableSnapshot CreateVariableSnapshot()
	{
		return new Rs485VariableSnapshot(
			UniqueId,
			Name,
			(VariableType)Enum.ToObject(typeof(VariableType), DataType),
			Register,
			RegisterCount,
			BitNumber,
			(Rs485ReadFunction)Enum.ToObject(typeof(Rs485ReadFunction), ReadFunction),
			(Rs485WriteFunction)Enum.ToObject(typeof(Rs485WriteFunction), WriteFunction),
			StartReadingVariable,
			StartWritingVariable,
			RwStatusVariable,
			Comment,
			OwnerDeviceId,
			WritedVariableToChanged
			);
	}
}
