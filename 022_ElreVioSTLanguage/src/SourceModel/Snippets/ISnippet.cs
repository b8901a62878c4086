/*
 * An insertable code template with a name, a description, a selection range, a line count and a
 * SnippetType kind. Its source text is produced for a given indentation.
 */
namespace ElreVio.STLanguage.SourceModel.Snippets
{
    public interface ISnippet
    {
        string Name { get; }

        string Description { get; }

        SelectionRange SelectionPosition { get; }

        string GetSourceForCurrentIdentation(int identation);

        int LinesCount { get; }

        SnippetType Type { get; }
    }

    public enum SnippetType
    {
        None,
        Function,
        LocalVariable,
        InputVariable,
        Type,
        Keyword,
        Statement
    }
}
