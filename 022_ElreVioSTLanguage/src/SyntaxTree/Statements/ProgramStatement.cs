/*
 * Root program node holding a name and its top-level statements.
 */
using ElreVio.STLanguage.SourceModel;
using System.Collections.Generic;
using System.Text;

namespace ElreVio.STLanguage.SyntaxTree.Statements
{
    public class ProgramStatement : BaseStatement
    {
        public ProgramStatement(int offset, int length, int line, int column, ICodeElement generalErrorPosition, string name, IEnumerable<IStatement> children) : base(offset, length, line, column, generalErrorPosition)
        {
            Name = name;
            Children = children;
        }

        public string Name { get; }
        public override IEnumerable<ISyntaxNode> Children { get; }

        /// <summary>
        /// Renders 'Program', then each child's ToString on its own tab-indented line, then 'end.'.
        /// The name is not printed, and Children is enumerated again on every call.
        /// </summary>
        public override string ToString()
        {
            string ChildrenToString()
            {
                var builder = new StringBuilder();

                foreach (var child in Children)
                    builder.AppendLine($"\t{child}");

                return builder.ToString();
            }

            return $"Program \n {ChildrenToString()} \n end.";
        }
    }
}
