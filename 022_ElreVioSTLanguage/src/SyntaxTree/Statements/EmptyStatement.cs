/*
 * Lone-semicolon statement with no children. ToString prints ';', and that text appears when a
 * program is rendered.
 */
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.STLanguage.SyntaxTree.Statements
{
    public class EmptyStatement : BaseStatement
    {
        public EmptyStatement(ICodeElement element) : base(element)
        {
        }

        public override IEnumerable<ISyntaxNode> Children => Enumerable.Empty<ISyntaxNode>();

        public override string ToString() => ";";
    }
}
