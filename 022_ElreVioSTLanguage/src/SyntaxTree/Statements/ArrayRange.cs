/*
 * A read-only pair of start and end bounds; ToString prints, for example, 0..9.
 */
namespace ElreVio.STLanguage.SyntaxTree.Statements;

public struct ArrayRange(int start, int end)
{
    public int Start { get; } = start;
    public int End { get; } = end;

    public override string ToString() => $"{Start}..{End}";
}
