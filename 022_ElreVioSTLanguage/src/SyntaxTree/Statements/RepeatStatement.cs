/*
 * REPEAT loop: a condition and a body from ConditionalStatement. The loop-placement analyzer
 * treats it as an enclosing loop.
 */
using ElreVio.STLanguage.SyntaxTree.Expressions;
using System.Collections.Generic;

namespace ElreVio.STLanguage.SyntaxTree.Statements
{
    public class RepeatStatement : ConditionalStatement
    {
        public RepeatStatement(int offset, int length, int line, int column, ICodeElement generalErrorPosition, IExpression condition, IEnumerable<IStatement> body) : base(offset, length, line, column, generalErrorPosition, condition, body)
        {
        }
    }
}
