namespace ElreVio.STLanguage.SyntaxTree.Statements;

/// <summary>
/// Array of a scalar type with its dimensions; two array types match when both agree.
/// </summary>
public class ArrayType(StType elementType, IList<ArrayRange> ranges)
    : StType($"ARRAY[{string.Join(", ", ranges)}] OF {elementType}")
{
    public StType ElementType { get; } = elementType;

    public IList<ArrayRange> Ranges { get; } = ranges;

    public override bool AreEquivalent(StType other) =>
        other is ArrayType array && array.ElementType == ElementType && array.Ranges.SequenceEqual(Ranges);
}
