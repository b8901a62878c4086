/*
 * Writes a byte sequence to a file, replacing any content the file already holds.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using ElreVio.InterfaceRs485.Adapters;

namespace ElreVio.InterfaceRs485.Details
{
    sealed class WriteDataToFileService : IWriteDataToFileService
    {
        public async Task Write(IEnumerable<byte> data, string fileName)
        {
            // FileMode.Create makes a new file or truncates an existing one to zero length.
            using (var fileStream = new FileStream(fileName, FileMode.Create))
            using (var memroy = new MemoryStream(data.ToArray()))
            {
                await memroy.CopyToAsync(fileStream);
            }
        }
    }
}
