/*
 * Base for statements that contain a nested body of syntax nodes. Its position comes either from
 * an element spanning the whole body or from raw numbers.
 */
using ElreVio.STLanguage.SyntaxTree.Expressions;

namespace ElreVio.STLanguage.SyntaxTree.Statements;

public abstract class BodyStatement : BaseStatement
{
    /// <summary>
    /// Body is stored as given and is not part of Children, which stays abstract here for each
    /// subclass to define.
    /// </summary>
    public IEnumerable<ISyntaxNode> Body { get; }

    protected BodyStatement(ICodeElement fullBodyElement,
        ICodeElement generalErrorPosition, IEnumerable<ISyntaxNode> body) : base(fullBodyElement, generalErrorPosition)
    {
        Body = body;
    }

    protected BodyStatement(int offset, int length, int line, int column, ICodeElement generalErrorPosition, IEnumerable<ISyntaxNode> body) : base(offset, length, line, column, generalErrorPosition)
    {
        Body = body;
    }
}
