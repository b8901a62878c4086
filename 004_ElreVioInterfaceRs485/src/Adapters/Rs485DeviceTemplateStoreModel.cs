/*
 * JSON-storable form of an RS-485 device template. From copies a Rs485DeviceSnapshot into plain
 * properties, storing the mode as an int and each variable as a Rs485VariableStoreModel.
 * CreateDeviceSnapshot reverses this, with the metadata supplied separately.
 */
using System;
using System.Linq;
using ElreVio.InterfaceRs485.Models;
using Owen.ExternalInterfaces;

namespace ElreVio.InterfaceRs485.Adapters;

internal sealed class Rs485DeviceTemplateStoreModel
{
	/// <summary>
	/// Copied from the snapshot and passed back unchanged. DeviceTemplateRepository.LoadAll uses it
	/// to choose the device model class.
	/// </summary>
	public int Version { get; init; }
	public Guid UniqueId { get; init; }
	public uint Address { get; init; }
	/// <summary>
	/// Stored as an int. Enum.ToObject restores it without checking that the value is declared, so
	/// an unknown number comes back as an undeclared Rs485Mode value.
	/// </summary>
	public int Rs485Mode { get; init; }
	public bool IsElderRegForward { get; init; }
	public bool IsElderByteForward { get; init; }
	public Rs485VariableStoreModel[] VariableModels { get; init; }
	public uint Polling { get; init; }
	public uint TimeOut { get; init; }
	public uint Attempts { get; init; }
	public string Comment { get; init; }
	public Guid StatusVariable { get; init; }
	public Guid EnablePollingVariable { get; init; }

	internal static Rs485DeviceTemplateStoreModel From(Rs485DeviceSnapshot snapshot)
	{
		return new Rs485DeviceTemplateStoreModel
		{
			Version = snapshot.Version,
			UniqueId = snapshot.UniqueId,
			Rs485Mode = (int)snapshot.Rs485Mode,
			Address = snapshot.Address,
			IsElderByteForward = snapshot.IsElderByteForward,
			IsElderRegForward = snapshot.IsElderRegForward,
			VariableModels = snapshot.Rs485Variables.Select(item => Rs485VariableStoreModel.From(item.CreateSnapshot())).ToArray(),
			Comment = snapshot.Comment,
			Attempts = snapshot.Attempts,
			Polling = snapshot.Polling,
			EnablePollingVariable = snapshot.EnablePollingVariable,
			StatusVariable = snapshot.StatusVariable,
			TimeOut = snapshot.TimeOut
		};
	}

	/// <summary>
	/// Two constructor arguments are not stored and are always passed as Guid.Empty and false, so
	/// whatever they held is not kept across a save and load.
	/// </summary>
	public Rs485DeviceSnapshot CreateDeviceSnapshot(DeviceMetaDataSnapshot metaData)
	{
		return new Rs485DeviceSnapshot(
			UniqueId,
			Address,
			(Owen.ExternalInterfaces.Rs485Mode)Enum.ToObject(typeof(Owen.ExternalInterfaces.Rs485Mode), Rs485Mode),
			IsElderRegForward,
			IsElderByteForward,
			VariableModels.Select(Rs485DeviceTemplateTranslator.From),
			Polling,
			TimeOut,
			Attempts,
			Comment,
			StatusVariable,
			EnablePollingVariable,
			Guid.Empty,
			false,
			metaData,
			Version);
	}
}
