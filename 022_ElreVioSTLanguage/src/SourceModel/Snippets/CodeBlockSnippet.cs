/*
 * Defines insertable code snippets. Each snippet keeps its source lines, a display name, a
 * selection range and a kind. The static PredefinedSnippets list holds the built-in statement,
 * keyword and type snippets.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ElreVio.STLanguage.SourceModel.Snippets;

internal class CodeBlockSnippet : ISnippet
{
    private readonly string[] _sourceLines;
    private readonly SnippetType _type;

    public CodeBlockSnippet(string name, string[] sourceLines, SelectionRange range, SnippetType type)
    {
        _sourceLines = sourceLines;

        Name = name;

        // Builds the description from the non-blank lines only, so the whitespace placeholder line
        // inside block snippets is dropped. For the case snippet this gives "case i of" and
        // "end_case" on two lines, with the trailing line break trimmed.
        static string GetDescription(ref string[] sourceLines)
        {
            var result = new StringBuilder();

            foreach (var line in sourceLines.Where(l => !string.IsNullOrWhiteSpace(l)))
            {
                result.AppendLine(line);
            }

            return result.ToString().Trim('\r', '\n');
        }

        Description = GetDescription(ref sourceLines);
        SelectionPosition = range;
        _type = type;
    }

    public string Name { get; }
    public string Description { get; }
    public SelectionRange SelectionPosition { get; }

    /// <summary>
    /// The first line is returned unpadded, and every later line gets identation spaces in front.
    /// With identation 4, the for snippet becomes "for i := 0 to j do", then a line of four spaces
    /// plus its own four-space placeholder, then four spaces and "end_for". An empty line array
    /// makes the read of the first index throw.
    /// </summary>
    public string GetSourceForCurrentIdentation(int identation)
    {
        var result = new StringBuilder();
        result.Append(_sourceLines[0]);
        for (int i = 1; i < _sourceLines.Length; i++)
        {
            result.AppendLine().Append(string.Empty.PadLeft(identation)).Append(_sourceLines[i]);
        }

        return result.ToString();
    }

    /// <summary>
    /// Counts every line, blank placeholders included, unlike Description.
    /// </summary>
    public int LinesCount => _sourceLines.Length;

    public SnippetType Type => _type;

    public static IEnumerable<ISnippet> PredefinedSnippets { get; } = new CodeBlockSnippet[]
    {
        new("case", new[]
        {
            "case i of",
            "    ",
            "end_case"
        }, new SelectionRange(6, 1, 0), SnippetType.Statement),
        new("continue", new[]
        {
            "continue;"
        }, new SelectionRange(9, 0, 0), SnippetType.Statement),
        new("exit", new[]
        {
            "exit;"
        }, new SelectionRange(5, 0, 0), SnippetType.Statement),
        new("for", new[]
        {
            "for i := 0 to j do",
            "    ",
            "end_for"
        }, new SelectionRange(5, 1, 0), SnippetType.Statement),
        new("if", new[]
        {
            "if true then",
            "    ",
            "end_if"
        }, new SelectionRange(4, 4, 0), SnippetType.Statement),
        new("repeat", new[]
        {
            "repeat",
            "    ",
            "until true",
            "end_repeat"
        }, new SelectionRange(7, 4, 2), SnippetType.Statement),
        new("return", new[]
        {
            "return;"
        }, new SelectionRange(7, 0, 0), SnippetType.Statement),
        new("while", new[]
        {
            "while true do",
            "    ",
            "end_while"
        }, new SelectionRange(7, 4, 0), SnippetType.Statement),
        new("false", new[]
        {
            "false"
        }, new SelectionRange(6, 0, 0), SnippetType.Keyword),
        new("true", new[]
        {
            "true"
        }, new SelectionRange(5, 0, 0), SnippetType.Keyword),
        new("array", new[]
        {
            "array [0..1] of udint;"
        }, new SelectionRange(11, 1, 0), SnippetType.Type)
    };
}
