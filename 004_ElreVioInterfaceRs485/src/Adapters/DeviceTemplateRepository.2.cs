/*
 * Keeps device templates in memory, keyed by device unique id, each as a pair of a template store
 * model and a metadata store model. Store converts a device model into that pair, and LoadAll
 * rebuilds device models from the stored pairs. Deserialize replaces the whole set from archive
 * bytes. SerializeByUniqueId packs one pair back into an archive with indented JSON entries named
 * Template and MetaData.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;
using ElreVio.InterfaceRs485.Models;
using Owen.ExternalInterfaces;

namespace ElreVio.InterfaceRs485.Adapters;

internal sealed class DeviceTemplateRepository : IDeviceTemplateRepository
{
	internal const string TemplateSectionName = "Template";
	internal const string MetaDataSectionName = "MetaData";

	private readonly JsonSerializerOptions _serializerOptions = new JsonSerializerOptions() { WriteIndented = true };
	/// <summary>
	/// Store overwrites an existing key. Deserialize uses Add, so it throws if two archives in one
	/// call carry the same template UniqueId.
	/// </summary>
	private readonly Dictionary<Guid, (Rs485DeviceTemplateStoreModel, DeviceMetaDataStoreModel)> _deviceTemplates = new Dictionary<Guid, (Rs485DeviceTemplateStoreModel, DeviceMetaDataStoreModel)>();
	private readonly DeviceMetaDataReader _deviceMetaDataReader = new DeviceMetaDataReader();

	public void Store(BaseRs485DeviceModel model)
	{
		var templateSnapshot = CreateTemplateSnapshot(model);
		_deviceTemplates[model.UniqueId] = (Rs485DeviceTemplateStoreModel.From(templateSnapshot),
			DeviceMetaDataStoreModel.From(templateSnapshot.MetaData));
	}

	public IEnumerable<BaseRs485DeviceModel> LoadAll()
	{
		// This is an iterator, so nothing is built until the result is enumerated, and each
		// enumeration creates new model instances.
		foreach (var (templateModel, deviceMetadataModel) in _deviceTemplates.Values)
		{
			var metaData = deviceMetadataModel.CreateDeviceMetaData();
			BaseRs485DeviceModel result;
			// Version selects the model class: 1 builds OldRs485DeviceModel and 2 builds
			// Rs485DeviceModel. Any other value throws NotSupportedException during enumeration.
			switch (templateModel.Version)
			{
				case 1:
					result = new OldRs485DeviceModel(templateModel.CreateDeviceSnapshot(metaData), null);
					break;
				case 2:
					result = new Rs485DeviceModel(templateModel.CreateDeviceSnapshot(metaData), null);
					break;
				default: throw new NotSupportedException();
			}
			yield return result;
		}
	}

	public void Deserialize(IEnumerable<byte[]> deviceTemplateDatas)
	{
		// Clears first, so previously held templates are gone even if a later archive fails to
		// parse.
		_deviceTemplates.Clear();
		foreach (var data in deviceTemplateDatas)
		{
			using var sourceStream = new MemoryStream(data);
			using var templateStream = new MemoryStream();
			Zipper.Decompress(sourceStream, templateStream, TemplateSectionName);
			using var streamReader = new StreamReader(templateStream);
			var template = JsonSerializer.Deserialize<Rs485DeviceTemplateStoreModel>(streamReader.ReadToEnd())
				?? throw new InvalidOperationException();
			// The same source stream is decompressed a second time, this time for the MetaData
			// entry.
			_deviceTemplates.Add(template.UniqueId, (template, _deviceMetaDataReader.ReadStoreModel(sourceStream)));
		}
	}

	public IEnumerable<byte> SerializeByUniqueId(Guid deviceTemplateUId)
	{
		// An unknown id throws InvalidOperationException rather than returning an empty sequence.
		if (!_deviceTemplates.TryGetValue(deviceTemplateUId, out var value)) throw new InvalidOperationException();
		var templateModel = JsonSerializer.Serialize(value.Item1, _serializerOptions);
		var deviceMetadataModel = JsonSerializer.Serialize(value.Item2, _serializerOptions);

		using (var templateStream = new MemoryStream(Encoding.UTF8.GetBytes(templateModel)))
		using (var metaDataStream = new MemoryStream(Encoding.UTF8.GetBytes(deviceMetadataModel)))
		{
			var zipEntries = new ZipEntryBuilder()
				.AddEntry(TemplateSectionName, templateStream)
				.AddEntry(MetaDataSectionName, metaDataStream)
				.GetResult();
			using var outputStream = new MemoryStream();
			Zipper.Compress(zipEntries, outputStream);
			return outputStream.ToArray();
		}
	}

	private static Rs485DeviceSnapshot CreateTemplateSnapshot(BaseRs485DeviceModel? model)
	{
		switch (model)
		{
			case OldRs485DeviceModel deviceModel: return deviceModel.CreateDeviceTemplateSnapshot();
			case Rs485DeviceModel rs485DeviceModel: return rs485DeviceModel.CreateDeviceTemplateSnapshot();
		}
		throw new NotSupportedException();
	}
}
