/*
 * Abstraction that reads the named files and returns their contents as byte arrays.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ElreVio.InterfaceRs485.Adapters;

internal interface IReadDeviceTemplateFromFileService
{
	Task<IEnumerable<byte[]>> Read(string[] fileNames);
}
