/*
 * Reports a function declaration whose name fails AnalizerHelper.IsIdentifierValid, and places the
 * error at the name's position rather than the whole declaration; any other node yields nothing.
 */
using ElreVio.STLanguage.Properties;
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SyntaxTree.Statements;
using System.Collections.Generic;

namespace ElreVio.STLanguage.SyntaxTree.Analyzers
{
	public class FunctionNameAnalizer : IExpressionAnalizer
	{
		public IEnumerable<ProgramError> Analize(SyntaxNode node, ProgramEnvironment environment)
		{
			if(!(node.InnerNode is FunctionStatement f))
			{
				yield break;
			}

			if (!AnalizerHelper.IsIdentifierValid(f.Name))
			{
				//1. FunctionNameError - Cannot be identifier only, must contain vector indicator and type indicator
				yield return new ProgramError(f.NamePosition, Resources.ProgramError_FunctionNameError, environment.SourceFile);
			}
		}
	}
}
