/*
 * A syntax node with a source position and a sequence of child nodes.
 */
using System.Collections.Generic;

namespace ElreVio.STLanguage.SyntaxTree
{
    public interface ISyntaxNode : ICodeElement
    {
        IEnumerable<ISyntaxNode> Children { get; }
    }
}
