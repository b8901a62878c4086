/*
 * An expression node whose Children property hides the inherited one and yields expressions; its
 * type can be set.
 */
using System.Collections.Generic;
using ElreVio.STLanguage.SyntaxTree.Statements;

namespace ElreVio.STLanguage.SyntaxTree
{
    public interface IExpression : ISyntaxNode, ICodeElement
    {
        IEnumerable<IExpression> Children { get; }

        StType Type { get; set; }
    }
}
