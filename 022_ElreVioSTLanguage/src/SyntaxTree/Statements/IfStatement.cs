/*
 * IF statement: the condition and body inherited from ConditionalStatement, plus a sequence of
 * ELSIF branches and an optional ELSE. The two constructors differ only in how the source position
 * is given.
 */
using ElreVio.STLanguage.SyntaxTree.Expressions;
using System.Collections.Generic;

namespace ElreVio.STLanguage.SyntaxTree.Statements
{
    public class IfStatement : ConditionalStatement
    {
        public IfStatement(int offset, int length, int line, int column, ICodeElement generalErrorPosition, IExpression condition, IEnumerable<IStatement> body, IEnumerable<ElseIfStatement> elseIfs, ElseStatement elseStatement) : base(offset, length, line, column, generalErrorPosition, condition, body)
        {
            ElseIfs = elseIfs;
            Else = elseStatement;
        }

        public IfStatement(ICodeElement codeElement, ICodeElement generalErrorPosition, IExpression condition, IEnumerable<IStatement> body, IEnumerable<ElseIfStatement> elseIfs, ElseStatement elseStatement) : base(codeElement, generalErrorPosition, condition, body)
        {
            ElseIfs = elseIfs;
            Else = elseStatement;
        }

        public IEnumerable<ElseIfStatement> ElseIfs { get; }

        public ElseStatement Else { get; }

        /// <summary>
        /// The order mirrors the source: condition, then-body, each ELSIF, then ELSE when present.
        /// ElseIfs is iterated directly, so it must be an empty sequence rather than null when
        /// there are no ELSIF branches.
        /// </summary>
        public override IEnumerable<ISyntaxNode> Children
        {
            get
            {
                yield return Condition;
                foreach (var child in Body)
                    yield return child;

                foreach (var child in ElseIfs)
                    yield return child;

                if (Else != null)
                    yield return Else;
            }
        }
    }
}
