/*
 * Builds a byte stream of PNG image resources and returns a 5-byte reference for each image: a
 * zero byte followed by the image's byte offset in ResourceFile. An image seen for the first time
 * is saved to a temporary PNG, read back, wrapped in a header, appended, and recorded in both
 * dictionaries. The resources dictionary is supplied by the caller and may already hold an image's
 * block. In that case the stored block is appended again without re-encoding. Further calls for
 * the same Guid on this instance return the cached reference.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace ElreVio.BinaryVisualizationFormat
{
    /// <summary>
    /// According to the visualization documentation binary file format specification OwenTrace 6.0.892
    /// </summary>
    internal class VisualizationResourcesRepository
    {
        /// <summary>
        /// Bytes are only ever appended, so offsets stored in earlier references stay valid.
        /// </summary>
        public List<byte> ResourceFile { get; } = new List<byte>();

        private readonly Dictionary<Guid, byte[]> _usedResourcesDictionary;

        /// <summary>
        /// Holds this instance's references by image Guid; each entry means the image's block is
        /// already in ResourceFile.
        /// </summary>
        private readonly Dictionary<Guid, byte[]> _usedImagesReferences = new Dictionary<Guid, byte[]>();

        public VisualizationResourcesRepository(Dictionary<Guid, byte[]> usedResourcesDictionary)
        {
            _usedResourcesDictionary = usedResourcesDictionary
                ?? throw new ArgumentNullException(nameof(usedResourcesDictionary));
        }

        public IEnumerable<byte> ConvertImage(Bitmap image, Guid imageGuid)
        {
            if (!_usedResourcesDictionary.ContainsKey(imageGuid) && !_usedImagesReferences.ContainsKey(imageGuid))
            {
                // The temporary file is deleted in the finally block even if saving or reading
                // fails.
                var tempFileName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                try
                {
                    image.Save(tempFileName, ImageFormat.Png);
                    var fileStream = File.OpenRead(tempFileName);
                    var fileBytes = new byte[fileStream.Length];

                    fileStream.Read(fileBytes, 0, (int)fileStream.Length);
                    fileStream.Close();

                    var fileIndex = ResourceFile.Count;

                    // Width and height are stored as 16-bit values.
                    var width = (ushort)image.Width;
                    var height = (ushort)image.Height;

                    // Block layout: a 4-byte length equal to the PNG size plus 6 (two type bytes
                    // and two 2-byte dimensions), then type 1, format 3, width, height and the PNG
                    // bytes. For example, a 1000-byte PNG gives a length field of 1006 and a
                    // 1010-byte block. BitConverter writes in the machine's byte order.
                    var resourceBytes = new List<byte>(BitConverter.GetBytes(fileBytes.Length + 6))
                    {
                        1, //EquipmentResoureType.Img,
                        3 //EquipmentResourceFormatType.Png
                    };
                    resourceBytes
                        .AddRange(BitConverter.GetBytes(width));
                    resourceBytes
                        .AddRange(BitConverter.GetBytes(height));

                    resourceBytes.AddRange(fileBytes);
                    ResourceFile.AddRange(resourceBytes);

                    // The reference is a zero byte plus the block's 4-byte start offset. For
                    // example, an image appended after a single 1010-byte block gets offset 1010.
                    var bytes = new List<byte>() { 0 };
                    bytes.AddRange(BitConverter.GetBytes(fileIndex));

                    _usedImagesReferences.Add(imageGuid, bytes.ToArray());
                    _usedResourcesDictionary.Add(imageGuid, resourceBytes.ToArray());

                    return bytes.ToArray();
                }
                finally
                {
                    File.Delete(tempFileName);
                }
            }
            else
            {
                // Both dictionaries know the image, so its block is already in this file and the
                // cached reference is reused.
                if (_usedResourcesDictionary.ContainsKey(imageGuid) && _usedImagesReferences.ContainsKey(imageGuid))
                    return _usedImagesReferences[imageGuid];

                //happened if multiple screen uses same image
                if (_usedResourcesDictionary.ContainsKey(imageGuid) && !_usedImagesReferences.ContainsKey(imageGuid))
                {
                    var fileIndex = ResourceFile.Count;
                    ResourceFile.AddRange(_usedResourcesDictionary[imageGuid]);
                    var bytes = new List<byte>() { 0 };
                    bytes.AddRange(BitConverter.GetBytes(fileIndex));

                    _usedImagesReferences.Add(imageGuid, bytes.ToArray());
                    return bytes.ToArray();
                }
                // Reached only when this instance has a reference but the supplied dictionary no
                // longer holds the image's bytes.
                throw new InvalidOperationException(Properties.Resources.ResourceError);
            }
        }
    }
}
