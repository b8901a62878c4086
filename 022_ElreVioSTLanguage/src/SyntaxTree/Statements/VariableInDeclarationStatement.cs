/*
 * Leaf node for one name in a declaration list. It keeps its own source position through the code
 * element passed to the base.
 */
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.STLanguage.SyntaxTree.Statements
{
    public class VariableInDeclarationStatement : BaseStatement
    {
        public VariableInDeclarationStatement(ICodeElement element, string name) : base(element)
        {
            Name = name;
        }

        public string Name { get; }

        public override IEnumerable<ISyntaxNode> Children => Enumerable.Empty<ISyntaxNode>();
    }
}
