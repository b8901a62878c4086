/*
 * WHILE loop: a condition and a body from ConditionalStatement. It counts as an enclosing loop for
 * exit and continue.
 */
using ElreVio.STLanguage.SyntaxTree.Expressions;
using System.Collections.Generic;

namespace ElreVio.STLanguage.SyntaxTree.Statements
{
    public class WhileStatement : ConditionalStatement
    {
        public WhileStatement(int offset, int length, int line, int column, ICodeElement generalErrorPosition, IExpression condition, IEnumerable<IStatement> body) : base(offset, length, line, column, generalErrorPosition, condition, body)
        {
        }
    }
}
