// Stand-in for the IDE SDK's zip helper: writes named entries to a zip archive and reads one entry back
// into a stream, rewound for reading (System.IO.Compression does the work).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace Owen.ExternalInterfaces
{
    public static class Zipper
    {
        public static void Compress(IEnumerable<KeyValuePair<string, Stream>> entries, Stream output)
        {
            using (var archive = new ZipArchive(output, ZipArchiveMode.Create, true))
            {
                foreach (var entry in entries)
                {
                    using (var entryStream = archive.CreateEntry(entry.Key).Open())
                    {
                        entry.Value.CopyTo(entryStream);
                    }
                }
            }
        }

        public static void Decompress(Stream source, Stream destination, string entryName)
        {
            source.Position = 0;
            using (var archive = new ZipArchive(source, ZipArchiveMode.Read, true))
            {
                var entry = archive.GetEntry(entryName) ?? throw new InvalidDataException($"The archive has no entry {entryName}.");
                using (var entryStream = entry.Open())
                {
                    entryStream.CopyTo(destination);
                }
            }
            destination.Position = 0;
        }

        /// <summary>True when the file starts with the zip local header signature.</summary>
        public static bool IsZipped(string path)
        {
            var header = new byte[4];
            using (var stream = File.OpenRead(path))
            {
                return stream.Read(header, 0, 4) == 4 && BitConverter.ToUInt32(header, 0) == 0x04034b50;
            }
        }
    }
}
