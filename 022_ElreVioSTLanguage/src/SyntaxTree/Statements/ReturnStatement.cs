/*
 * Return statement that carries only its source position. It has no expression and no children.
 */
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.STLanguage.SyntaxTree.Statements
{
    public class ReturnStatement : BaseStatement
    {
        public ReturnStatement(ICodeElement element) : base(element)
        {
        }

        public override IEnumerable<ISyntaxNode> Children => Enumerable.Empty<ISyntaxNode>();
    }
}
