/*
 * Checks the declared return type of a function statement: an array type is rejected outright, and
 * any other type name that StType.TryGetDefaultTypes resolves to StType.Undefined is reported as
 * unknown, with the name put into the message.
 */
using ElreVio.STLanguage.Properties;
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SyntaxTree.Expressions;
using ElreVio.STLanguage.SyntaxTree.Statements;
using System.Collections.Generic;

namespace ElreVio.STLanguage.SyntaxTree.Analyzers
{
    public class FunctionTypeAnalizer : IExpressionAnalizer
    {
        public IEnumerable<ProgramError> Analize(SyntaxNode node, ProgramEnvironment environment)
        {
            if (!(node.InnerNode is FunctionStatement functionStatement))            
                yield break;

            if (functionStatement.Type is ArrayTypeStatement)
            {
                yield return new(functionStatement.Type, Resources.ProgramError_ArraysInSignatureAreNotSupported, environment.SourceFile);
                // Stopping here keeps an array type to one error instead of adding an unknown-type
                // error at the same position.
                yield break;
            }

            var type = StType.TryGetDefaultTypes(functionStatement.Type.Value);

            if (type == StType.Undefined)
            {
                var error = string.Format(Resources.ProgramError_UnknownType, functionStatement.Type.Value);

                yield return new(functionStatement.Type, error, environment.SourceFile);
            }
        }
    }
}
