using ElreVio.STLanguage.SyntaxTree.Statements;

namespace ElreVio.STLanguage.SyntaxTree;

/// <summary>
/// Wrapper of a syntax node that the analyzers walk, with links to its parent and children.
/// </summary>
public class SyntaxNode(ISyntaxNode innerNode)
{
    public ISyntaxNode InnerNode { get; } = innerNode;

    public IList<SyntaxNode> Children { get; set; }

    public SyntaxNode Parent { get; set; }

    /// <summary>
    /// The type of an expression node; statements have none.
    /// </summary>
    public StType Type
    {
        get => (InnerNode as IExpression)?.Type;
        set
        {
            if (InnerNode is IExpression expression)
                expression.Type = value;
        }
    }

    public override string ToString() => InnerNode.ToString();
}
