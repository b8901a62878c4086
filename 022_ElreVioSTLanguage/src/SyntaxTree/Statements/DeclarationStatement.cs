/*
 * One declaration: several variable names that share a type, given by its name, plus an optional
 * initial value expression.
 */
using ElreVio.STLanguage.SyntaxTree.Expressions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.STLanguage.SyntaxTree.Statements
{
    public class DeclarationStatement : BaseStatement
    {
        public DeclarationStatement(int offset, int length, int line, int column, ICodeElement generalErrorPosition, IEnumerable<VariableInDeclarationStatement> variables, string type, IExpression defaultValue = null) : base(offset, length, line, column, generalErrorPosition)
        {
            Variables = variables;
            Type = type;
            DefaultValue = defaultValue;
        }

        public IEnumerable<VariableInDeclarationStatement> Variables { get; }

        public string Type { get; }

        public IExpression DefaultValue { get; }

        /// <summary>
        /// Variables becomes IEnumerable&lt;ISyntaxNode&gt; through covariance. When a default
        /// value exists, the variables are cast and the value is appended last, so the names always
        /// come first.
        /// </summary>
        public override IEnumerable<ISyntaxNode> Children
        {
            get
            {
                IEnumerable<ISyntaxNode> children = Variables;
                if (DefaultValue == null) return children;
                else return Variables.Cast<ISyntaxNode>().Append(DefaultValue);
            }
        }
    }
}
