/*
 * Loop-exit statement with no children. The loop-placement analyzer requires an enclosing WHILE,
 * REPEAT or FOR.
 */
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.STLanguage.SyntaxTree.Statements
{
    public class ExitStatement : CycleFlowControlStatement
    {
        public ExitStatement(ICodeElement element) : base(element)
        {
        }

        public override IEnumerable<ISyntaxNode> Children => Enumerable.Empty<ISyntaxNode>();
    }
}
