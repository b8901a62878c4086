/*
 * Assignment target that is a bare variable name. It carries no index expressions, so Expressions
 * is always empty.
 */
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.STLanguage.SyntaxTree.Statements
{
    public class VariableAssignmentTarget : IAssignmentTarget
    {
        public string Identifier { get; }

        public IEnumerable<ISyntaxNode> Expressions => Enumerable.Empty<ISyntaxNode>();

        public VariableAssignmentTarget(string identifier)
        {
            Identifier = identifier;
        }
    }
}
