/*
 * One CASE branch: its label expressions and the statements that run when the selector matches any
 * of them.
 */
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.STLanguage.SyntaxTree.Statements
{
    public class CaseStatement : BodyStatement
    {
        public CaseStatement(int offset, int length, int line, int column, ICodeElement generalErrorPosition, IEnumerable<IExpression> conditions, IEnumerable<IStatement> body) : base(offset, length, line, column, generalErrorPosition, body)
        {
            Conditions = conditions;
        }

        public IEnumerable<IExpression> Conditions { get; }

        public override IEnumerable<ISyntaxNode> Children
        {
            get
            {
                // Labels come before the body statements. Conditions is stored as passed, so a
                // lazy sequence is evaluated again on each read.
                return Conditions.Cast<ISyntaxNode>().Concat(Body);
            }
        }
    }
}
