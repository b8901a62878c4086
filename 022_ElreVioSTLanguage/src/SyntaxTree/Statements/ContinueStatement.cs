/*
 * Loop-continue statement with no children. As a CycleFlowControlStatement, it must sit inside a
 * loop.
 */
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.STLanguage.SyntaxTree.Statements
{
    public class ContinueStatement : CycleFlowControlStatement
    {
        public ContinueStatement(ICodeElement codeElement) : base(codeElement) { }

        public override IEnumerable<ISyntaxNode> Children => Enumerable.Empty<ISyntaxNode>();
    }
}
