/*
 * A variable section: a list of declarations tagged with a DeclarationType such as Local. Its
 * children are exactly those declarations.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.STLanguage.SyntaxTree.Statements
{
    public class VariableStatement : BaseStatement
    {
        public IEnumerable<DeclarationStatement> Variables { get; }
        public DeclarationType Type { get; }

        public VariableStatement(int offset, int length, int line, int column, ICodeElement generalErrorPosition, IEnumerable<DeclarationStatement> variables, DeclarationType type) : base(offset, length, line, column, generalErrorPosition)
        {
            Variables = variables;
            Type = type;
        }

        public override IEnumerable<ISyntaxNode> Children => Variables;

        /// <summary>
        /// Shared placeholder: a Local section at position zero with no declarations and a
        /// VarKeyword token. Every use of Empty gets this one instance, and its properties are
        /// read-only.
        /// </summary>
        public static VariableStatement Empty { get; } = new VariableStatement(0, 0, 0, 0, new Token(0, 0, 0, "", TokenType.VarKeyword), Enumerable.Empty<DeclarationStatement>(), DeclarationType.Local);
    }
}
