/*
 * Generic block node that holds whatever child nodes it is given. Children returns that sequence
 * unchanged.
 */
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SyntaxTree.Statements;
using System.Collections.Generic;

namespace ElreVio.STLanguage.SyntaxTree.Statements
{
    public class ProgramBlockStatement : BaseStatement
    {
        public ProgramBlockStatement(int offset, int length, int line, int column, ICodeElement generalErrorPosition, IEnumerable<ISyntaxNode> children) : base(offset, length, line, column, generalErrorPosition)
        {
            Children = children;
        }

        public override IEnumerable<ISyntaxNode> Children { get; }
    }
}
