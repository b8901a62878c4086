/*
 * Function definition with a name, a return type, input and local variable sections, and a body.
 * The name token supplies both the name text and the error position passed to the base.
 */
using ElreVio.STLanguage.SourceModel;
using System;
using System.Collections.Generic;

namespace ElreVio.STLanguage.SyntaxTree.Statements
{
    public class FunctionStatement : BodyStatement
    {
        public FunctionStatement(int offset, int length, int line, int column, Token name, TypeStatement type, VariableStatement inputVariables, VariableStatement localVariables, IEnumerable<IStatement> body) : base(offset, length, line, column, name, body)
        {
            Name = name.Value;
            NamePosition = name;
            Type = type;
            InputVariables = inputVariables;
            LocalVariables = localVariables;
        }

        public string Name { get; }

        public ICodeElement NamePosition { get; }

        public TypeStatement Type { get; }

        public VariableStatement InputVariables { get; }

        public VariableStatement LocalVariables { get; }

        /// <summary>
        /// Type, InputVariables and LocalVariables are yielded without null checks, ahead of the
        /// body statements.
        /// </summary>
        public override IEnumerable<ISyntaxNode> Children
        {
            get
            {
                yield return Type;
                yield return InputVariables;
                yield return LocalVariables;
                foreach (var statement in Body)
                    yield return statement;
            }
        }
    }
}
