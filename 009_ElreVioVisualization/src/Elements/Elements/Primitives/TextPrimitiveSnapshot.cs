
/*
 * Immutable record of a text primitive: its text and the position and size of its box as floats,
 * set once in the constructor.
 */
namespace ElreVio.Visualization.Elements.Elements.Primitives;

public sealed class TextPrimitiveSnapshot : BasePrimitiveSnapshot
{
    public string Text { get; }

    public float X { get; }

    public float Y { get; }

    public float Width { get; }

    public float Height { get; }

    public TextPrimitiveSnapshot(string text, float x, float y, float width, float height)
    {
        Text = text;
        X = x;
        Y = y;
        Width = width;
        Height = height;
    }
}
