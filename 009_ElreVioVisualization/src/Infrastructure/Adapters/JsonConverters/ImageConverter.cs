using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace ElreVio.Visualization.Infrastructure.Adapters.JsonConverters;

/// <summary>
/// Images are stored as base64 text of their encoded bytes.
/// </summary>
public sealed class ImageConverter : JsonConverter<Image>
{
    private readonly System.Drawing.ImageConverter _imageConverter = new();

    public override Image Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        string base64 = reader.GetString() ?? throw new JsonException();
        var bytes = Convert.FromBase64String(base64);
        // The stream is left open once the image is made; GDI+ images loaded this way may need
        // their stream kept open for later use.
        var memoryStream = new MemoryStream(bytes);
        return Image.FromStream(memoryStream);
    }

    public override void Write(Utf8JsonWriter writer, Image value, JsonSerializerOptions options)
    {
        // Gives the encoded bytes of the image, which the reader turns back into an image.
        byte[] bytes = (byte[])_imageConverter.ConvertTo(value, typeof(byte[]))!;
        string base64 = Convert.ToBase64String(bytes);
        writer.WriteStringValue(base64);
    }
}
