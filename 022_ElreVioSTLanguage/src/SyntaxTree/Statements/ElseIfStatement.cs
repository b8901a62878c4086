/*
 * ELSIF branch of an IF: a condition and a body, whose children list the condition first, as
 * ConditionalStatement does.
 */
using ElreVio.STLanguage.SyntaxTree.Expressions;
using System.Collections.Generic;

namespace ElreVio.STLanguage.SyntaxTree.Statements
{
    public class ElseIfStatement : ConditionalStatement
    {
        public ElseIfStatement(int offset, int length, int line, int column, ICodeElement generalErrorPosition, IExpression condition, IEnumerable<IStatement> body) : base(offset, length, line, column, generalErrorPosition, condition, body)
        {
        }
    }
}
