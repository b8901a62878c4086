/*
 * Leaf node that holds a type as its name text, such as a function's return type. It has no
 * children.
 */
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.STLanguage.SyntaxTree.Statements
{
    public class TypeStatement : BaseStatement
    {
        public TypeStatement(int offset, int length, int line, int column, ICodeElement generalErrorPosition, string type) : base(offset, length, line, column, generalErrorPosition)
        {
            Value = type;
        }

        public override IEnumerable<ISyntaxNode> Children => Enumerable.Empty<ISyntaxNode>();

        public string Value { get; }
    }
}
