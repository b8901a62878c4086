/*
 * Copies a text primitive's text and its X, Y, Width and Height box to and from a serializable
 * store model.
 */
using ElreVio.Visualization.Elements.Elements.Primitives;

namespace ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements.Primitives;

public class TextPrimitiveStoreModel : BasePrimitiveStoreModel
{
    public string? Text { get; init; }

    public float X { get; init; }

    public float Y { get; init; }

    public float Width { get; init; }

    public float Height { get; init; }

    public override int Discriminator => 1;

    internal static TextPrimitiveStoreModel From(TextPrimitiveSnapshot snapshot)
    {
        return new TextPrimitiveStoreModel
        {
            Text = snapshot.Text,
            X = snapshot.X,
            Y = snapshot.Y,
            Width = snapshot.Width,
            Height = snapshot.Height
        };
    }

    /// <summary>
    /// Text is passed with the null-forgiving operator, which performs no check, so a missing Text
    /// reaches the snapshot as null.
    /// </summary>
    public TextPrimitiveSnapshot CreatePrimitiveSnapshot() =>
        new(Text!, X, Y, Width, Height);
}
