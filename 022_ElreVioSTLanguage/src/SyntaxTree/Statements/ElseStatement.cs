/*
 * Else branch shared by IF and CASE. It has no condition, so its children are exactly its body,
 * which holds plain syntax nodes.
 */
using System.Collections.Generic;

namespace ElreVio.STLanguage.SyntaxTree.Statements
{
    public class ElseStatement : BodyStatement
    {
        public ElseStatement(int offset, int length, int line, int column, ICodeElement generalErrorPosition, IEnumerable<ISyntaxNode> body) : base(offset, length, line, column, generalErrorPosition, body)
        {
        }

        public ElseStatement(ICodeElement codeElement, ICodeElement generalErrorPosition, IEnumerable<ISyntaxNode> body) : base(codeElement, generalErrorPosition, body)
        {
        }

        public override IEnumerable<ISyntaxNode> Children => Body;
    }
}
