/*
 * Contract for reading device metadata from an archive or from a plain JSON stream.
 */
using System.IO;
using System.Threading.Tasks;
using ElreVio.InterfaceRs485.Models;

namespace ElreVio.InterfaceRs485.Application;

public interface IDeviceMetaDataReader
{
	Task<DeviceMetaData> ReadFromZipStreamAsync(Stream stream);
	Task<DeviceMetaData> ReadFromStreamAsync(Stream stream);
}
