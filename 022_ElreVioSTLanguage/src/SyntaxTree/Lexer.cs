using ElreVio.STLanguage.SyntaxTree.Analyzers;

namespace ElreVio.STLanguage.SyntaxTree;

/// <summary>
/// Splits a document into tokens. Keywords are matched in any case; type names stay
/// identifiers; comments, (* ... *) and // to the end of the line, become Comment tokens.
/// </summary>
public class Lexer(string document)
{
    private static readonly Dictionary<string, TokenType> _symbols = new()
    {
        [":="] = TokenType.AssignmentOperator, ["**"] = TokenType.Power, [".."] = TokenType.RangeOperator,
        [">="] = TokenType.GreaterOrEqualsOperator, ["<="] = TokenType.LesserOrEqualsOperator, ["<>"] = TokenType.NotEqualsOperator,
        ["("] = TokenType.OpenParenthesis, [")"] = TokenType.CloseParenthesis, ["["] = TokenType.OpenBracket, ["]"] = TokenType.CloseBracket,
        ["+"] = TokenType.Addition, ["-"] = TokenType.Minus, ["/"] = TokenType.Division, ["*"] = TokenType.Multiplication,
        [">"] = TokenType.GreaterOperator, ["<"] = TokenType.LesserOperator, ["="] = TokenType.EqualsOperator,
        [";"] = TokenType.Semicolon, ["."] = TokenType.Dot, [":"] = TokenType.Colon, [","] = TokenType.Comma,
    };

    private int _position;
    /// <summary>
    /// Lines and columns count from 1.
    /// </summary>
    private int _line = 1;
    private int _column = 1;

    public IEnumerable<Token> Lex()
    {
        while (true)
        {
            // Whitespace makes no token, but Advance still counts its lines and columns.
            while (_position < document.Length && char.IsWhiteSpace(document[_position]))
                Advance(1);
            if (_position >= document.Length)
                break;
            yield return NextToken();
        }

        // The EoF token is always last, with empty text, even for an empty document.
        yield return new Token(_position, _line, _column, "", TokenType.EoF);
    }

    private Token NextToken()
    {
        char c = document[_position];
        if (char.IsLetter(c) || c == '_')
        {
            // Digits and underscores may follow the first letter. A keyword keeps its text as
            // written and takes only its kind from the table.
            var word = Take(Count(i => char.IsLetterOrDigit(document[i]) || document[i] == '_'));
            return ReservedKeyWords.Words.TryGetValue(word.Value, out var keyword)
                ? new Token(word.Offset, word.Line, word.Column, word.Value, keyword)
                : word;
        }

        // A number starts with a digit, so a leading sign or point is a separate token.
        if (char.IsDigit(c))
            return Take(NumberLength(), TokenType.NumberLiteral);

        if (StartsWith("(*"))
        {
            // The first "*)" ends the comment, so comments do not nest. Without one, the comment
            // runs to the end of the document.
            int end = document.IndexOf("*)", _position + 2, System.StringComparison.Ordinal);
            return Take(end < 0 ? document.Length - _position : end + 2 - _position, TokenType.Comment);
        }

        if (StartsWith("//"))
            return Take(Count(i => document[i] != '\n' && document[i] != '\r'), TokenType.Comment);

        // Two-character symbols are tried first, so ":=" is not read as ":" then "=".
        foreach (var length in new[] { 2, 1 })
        {
            if (_position + length <= document.Length && _symbols.TryGetValue(document.Substring(_position, length), out var type))
                return Take(length, type);
        }

        // Any other character is a one-character Unknown token, so lexing never stops early on bad
        // input.
        return Take(1, TokenType.Unknown);
    }

    /// <summary>
    /// Digits, then a fraction only when a digit follows the point (so 1..5 is a range), then an
    /// exponent.
    /// </summary>
    private int NumberLength()
    {
        int i = _position;
        while (i < document.Length && char.IsDigit(document[i])) i++;
        // In "1..5" the point is followed by a point, so "1" ends here and ".." follows as a
        // range.
        if (i + 1 < document.Length && document[i] == '.' && char.IsDigit(document[i + 1]))
        {
            i++;
            while (i < document.Length && char.IsDigit(document[i])) i++;
        }

        // An exponent is taken only with digits after it: "1e+5" is one number, while "2e" is "2"
        // followed by the identifier "e".
        if (i < document.Length && (document[i] == 'e' || document[i] == 'E'))
        {
            int j = i + 1;
            if (j < document.Length && (document[j] == '+' || document[j] == '-')) j++;
            if (j < document.Length && char.IsDigit(document[j]))
            {
                i = j;
                while (i < document.Length && char.IsDigit(document[i])) i++;
            }
        }

        return i - _position;
    }

    private bool StartsWith(string text) => string.CompareOrdinal(document, _position, text, 0, text.Length) == 0;

    private int Count(System.Func<int, bool> accept)
    {
        int i = _position;
        while (i < document.Length && accept(i)) i++;
        return i - _position;
    }

    private Token Take(int length, TokenType type = TokenType.Identifier)
    {
        var token = new Token(_position, _line, _column, document.Substring(_position, length), type);
        Advance(length);
        return token;
    }

    private void Advance(int length)
    {
        for (int end = _position + length; _position < end; _position++)
        {
            if (document[_position] == '\n')
            {
                _line++;
                _column = 1;
            }
            else
            {
                _column++;
            }
        }
    }
}
