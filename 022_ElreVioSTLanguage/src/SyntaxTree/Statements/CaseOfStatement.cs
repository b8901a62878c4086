/*
 * Syntax node for a CASE statement: an integer selector, an ordered list of labelled branches and
 * an optional else branch.
 */
using System.Collections.Generic;

namespace ElreVio.STLanguage.SyntaxTree.Statements
{
    public class CaseOfStatement : BaseStatement
    {
        public CaseOfStatement(int offset, int length, int line, int column, ICodeElement generalErrorPosition, IExpression condition, IReadOnlyList<CaseStatement> cases, ElseStatement elseStatement) : base(offset, length, line, column, generalErrorPosition)
        {
            Condition = condition;
            Cases = cases;
            Else = elseStatement;
        }

        public IExpression Condition { get; }

        public IReadOnlyList<CaseStatement> Cases { get; }

        public ElseStatement Else { get; }

        /// <summary>
        /// Condition is always yielded first, because CaseOfAnalizer looks for its wrapping node
        /// among the children. Else is left out when it is null.
        /// </summary>
        public override IEnumerable<ISyntaxNode> Children
        {
            get
            {
                yield return Condition;
                foreach (var caseStatement in Cases)
                    yield return caseStatement;

                if (Else != null)
                    yield return Else;
            }
        }
    }
}
