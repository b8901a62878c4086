/*
 * Serializable mirror of device metadata. From flattens a DeviceMetaDataSnapshot into plain
 * properties for JSON, and CreateDeviceMetaData rebuilds the snapshot after the JSON is read back.
 */
using System;
using System.Linq;
using ElreVio.InterfaceRs485.Models;
using Owen.ExternalInterfaces;

namespace ElreVio.InterfaceRs485.Adapters;

internal sealed class DeviceMetaDataStoreModel
{
	public string Name { get; init; }
	public Guid UniqueId { get; init; }
	public Guid ModificationId { get; init; }
	public string GroupName { get; init; }
	public string Author { get; init; }
	public string Description { get; init; }
	public string[] Tags { get; init; }
	/// <summary>
	/// Timestamps are stored as DateTime.ToBinary values, which keep the DateTimeKind.
	/// CreateDeviceMetaData restores them with DateTime.FromBinary.
	/// </summary>
	public long ModificationDateTime { get; init; }
	public long CreationDateTime { get; init; }
	/// <summary>
	/// One entry per variable, each converted by VariableMetaDataStoreModel in both directions.
	/// </summary>
	public VariableMetaDataStoreModel[] VariableMetaDataModels { get; init; }

	/// <summary>
	/// Tags and variables are copied into new arrays with ToArray, so later changes to the
	/// snapshot's sequences do not reach this model.
	/// </summary>
	internal static DeviceMetaDataStoreModel From(DeviceMetaDataSnapshot snapshot)
	{
		return new DeviceMetaDataStoreModel
		{
			Name = snapshot.ComponentMetaData.Name,
			UniqueId = snapshot.ComponentMetaData.UniqueId,
			Description = snapshot.ComponentMetaData.Description,
			Author = snapshot.ComponentMetaData.Author,
			CreationDateTime = snapshot.ComponentMetaData.CreationDateTime.ToBinary(),
			GroupName = snapshot.ComponentMetaData.GroupName,
			ModificationDateTime = snapshot.ComponentMetaData.ModificationDateTime.ToBinary(),
			ModificationId = snapshot.ComponentMetaData.ModificationId,
			Tags = snapshot.ComponentMetaData.Tags.ToArray(),
			VariableMetaDataModels = snapshot.Variables.Select(VariableMetaDataStoreModel.From).ToArray()
		};
	}

	/// <summary>
	/// VariableMetaDataModels must be non-null. The Select is passed to the snapshot unevaluated,
	/// so each variable is converted only when that sequence is enumerated.
	/// </summary>
	public DeviceMetaDataSnapshot CreateDeviceMetaData()
	{
		return new DeviceMetaDataSnapshot(
			new ComponentMetaDataSnapshot(
				Name,
				UniqueId,
				ModificationId,
				GroupName,
				Author,
				Description,
				Tags,
				DateTime.FromBinary(ModificationDateTime),
				DateTime.FromBinary(CreationDateTime)
				),
			VariableMetaDataModels.Select(item => item.CreateDeviceMetaDataVariable())
			);
	}
}
