namespace ElreVio.STLanguage.SyntaxTree;

/// <summary>
/// One lexeme of the source text; line and column count from 1.
/// </summary>
public class Token(int offset, int line, int column, string value, TokenType type) : ICodeElement
{
    public int Offset { get; } = offset;
    public int Length => Value.Length;
    public int Line { get; } = line;
    public int Column { get; } = column;
    public string Value { get; } = value;
    public TokenType Type { get; } = type;

    public override string ToString() => Value;
}
