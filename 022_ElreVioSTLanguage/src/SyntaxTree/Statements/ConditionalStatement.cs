/*
 * Common base for statements made of one condition and a body, used by WHILE, REPEAT, IF and
 * ELSIF. Its position comes either from an explicit offset, length, line and column or from an
 * existing code element.
 */
using System.Collections.Generic;

namespace ElreVio.STLanguage.SyntaxTree.Statements
{
    public abstract class ConditionalStatement : BodyStatement
    {
        public ConditionalStatement(int offset, int length, int line, int column, ICodeElement generalErrorPosition, IExpression condition, IEnumerable<IStatement> body) : base(offset, length, line, column, generalErrorPosition, body)
        {
            Condition = condition;
        }

        public ConditionalStatement(ICodeElement codeElement, ICodeElement generalErrorPosition, IExpression condition, IEnumerable<IStatement> body) : base(codeElement, generalErrorPosition, body)
        {
            Condition = condition;
        }

        public IExpression Condition { get; }
        
        /// <summary>
        /// Condition is yielded before the body, and the analyzers find its wrapping node through
        /// these children.
        /// </summary>
        public override IEnumerable<ISyntaxNode> Children
        {
            get
            {
                yield return Condition;
                foreach (var child in Body)
                    yield return child;
            }
        }
    }
}
