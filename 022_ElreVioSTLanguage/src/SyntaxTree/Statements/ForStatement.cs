/*
 * FOR loop made of a counter assignment, a limit expression, an optional step expression and a
 * body. It counts as an enclosing loop when exit and continue placement is checked.
 */
using System.Collections.Generic;

namespace ElreVio.STLanguage.SyntaxTree.Statements
{
    public class ForStatement : BodyStatement
    {
        public ForStatement(int offset, int length, int line, int column, ICodeElement generalErrorPosition, IEnumerable<IStatement> body, AssignmentStatement counterVariable, IExpression limit, IExpression iterator) : base(offset, length, line, column, generalErrorPosition, body)
        {
            CounterVariable = counterVariable;
            Limit = limit;
            Iterator = iterator;
        }

        public AssignmentStatement CounterVariable { get; }

        public IExpression Limit { get; }

        public IExpression Iterator { get; }

        /// <summary>
        /// Children follow source order: the counter, the limit, the step only when it is not null,
        /// then the body statements.
        /// </summary>
        public override IEnumerable<ISyntaxNode> Children
        {
            get
            {
                yield return CounterVariable;
                yield return Limit;
                if (Iterator != null) yield return Iterator;
                foreach (var child in Body)
                    yield return child;
            }
        }
    }
}
