/*
 * Abstraction that asynchronously writes a byte sequence to the named file.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ElreVio.InterfaceRs485.Adapters;

internal interface IWriteDataToFileService
{
	Task Write(IEnumerable<byte> data, string fileName);
}
