/*
 * An assignment target: an identifier together with a sequence of syntax nodes.
 */
using System.Collections.Generic;

namespace ElreVio.STLanguage.SyntaxTree.Statements
{
    public interface IAssignmentTarget
    {
        string Identifier { get; }

        IEnumerable<ISyntaxNode> Expressions { get; }
    }
}
