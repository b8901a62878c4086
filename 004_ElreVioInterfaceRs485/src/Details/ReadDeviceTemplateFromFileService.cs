/*
 * Reads each chosen file fully into its own byte array, in the order the names were given. Read
 * awaits the files one after another. A file that fails the archive check throws
 * InvalidOperationException, which ends the whole batch with no partial result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using ElreVio.InterfaceRs485.Adapters;

using Owen.ExternalInterfaces;

using Zipper = Owen.ExternalInterfaces.Zipper;

namespace ElreVio.InterfaceRs485.Details
{
    sealed class ReadDeviceTemplateFromFileService : IReadDeviceTemplateFromFileService
    {
        public async Task<IEnumerable<byte[]>> Read(string[] fileNames)
        {
            var result = new List<byte[]>();
            foreach (var fileName in fileNames)
            {
                // ReadArchive already returns a byte array, and ToArray copies it once more before
                // it is added.
                result.Add((await ReadArchive(fileName)).ToArray());
            }
            return result.ToList();
        }

        /// <summary>
        /// Чтение из архива.
        /// </summary>
        internal static async Task<byte[]> ReadArchive(string fileName)
        {
            // The check runs before the file is opened, so a file that is not an archive is never
            // read into memory.
            if (!Zipper.IsZipped(fileName))
            {
                throw new InvalidOperationException();
            }
            using (var stream = File.OpenRead(fileName))
            using (var memory = new MemoryStream())
            {
                await stream.CopyToAsync(memory);
                return memory.ToArray();
            }
        }
    }
}
