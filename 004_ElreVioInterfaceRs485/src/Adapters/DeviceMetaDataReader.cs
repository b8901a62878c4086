/*
 * Reads device metadata stored as JSON, either from the MetaData entry of a compressed archive or
 * from a plain stream, and converts it to DeviceMetaData through DeviceMetaDataStoreModel.
 * ReadStoreModel does the archive read synchronously and returns the raw store model, which the
 * template repository keeps.
 */
using System;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;
using ElreVio.InterfaceRs485.Application;
using ElreVio.InterfaceRs485.Models;
using Owen.ExternalInterfaces;

namespace ElreVio.InterfaceRs485.Adapters;

public sealed class DeviceMetaDataReader : IDeviceMetaDataReader
{
	internal const string MetaDataSectionName = "MetaData";

	public async Task<DeviceMetaData> ReadFromZipStreamAsync(Stream stream)
	{
		using var metaDataStream = new MemoryStream();
		// Decompression runs on a thread-pool thread so the caller is not blocked. Only the entry
		// named MetaData is written into the memory stream.
		await Task.Run(() => { Zipper.Decompress(stream, metaDataStream, MetaDataSectionName); });
		var result = await JsonSerializer.DeserializeAsync<DeviceMetaDataStoreModel>(metaDataStream)
			?? throw new InvalidOperationException();
		return new DeviceMetaData(result.CreateDeviceMetaData());
	}

	public async Task<DeviceMetaData> ReadFromStreamAsync(Stream stream)
	{
		// Rewinds to the start first, so the stream must be seekable. A document that is the JSON
		// literal null raises InvalidOperationException instead of returning null.
		stream.Seek(0, SeekOrigin.Begin);
		var result = await JsonSerializer.DeserializeAsync<DeviceMetaDataStoreModel>(stream)
			?? throw new InvalidOperationException();
		return new DeviceMetaData(result.CreateDeviceMetaData());
	}

	internal DeviceMetaDataStoreModel ReadStoreModel(Stream stream)
	{
		using var metaDataStream = new MemoryStream();
		Zipper.Decompress(stream, metaDataStream, MetaDataSectionName);
		using var streamReader = new StreamReader(metaDataStream);
		return JsonSerializer.Deserialize<DeviceMetaDataStoreModel>(streamReader.ReadToEnd())
			?? throw new InvalidOperationException();
	}
}
