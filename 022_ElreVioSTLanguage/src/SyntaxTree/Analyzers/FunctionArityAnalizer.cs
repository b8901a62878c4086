/*
 * Checks a function call's argument types against the parameter types of the declared signature,
 * position by position. Calls to unknown functions are skipped, since ExpressionTypeAnalizer
 * already reports them. The call's child nodes need their Type set beforehand.
 */
using ElreVio.STLanguage.Properties;
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SyntaxTree.Statements;
using ElreVio.STLanguage.SyntaxTree.Expressions;
using System.Linq;
using System.Collections.Generic;

namespace ElreVio.STLanguage.SyntaxTree.Analyzers
{
	public class FunctionArityAnalizer : IExpressionAnalizer
	{
		/// <summary>
		/// Parameter and argument values that are null never match, and the match is tested from
		/// the parameter's side with parameter.AreEquivalent(argument).
		/// </summary>
		private class TypeEquivalenceComparer : IEqualityComparer<StType>
		{
			public bool Equals(StType parameter, StType argument)
			{
				return argument != null && parameter != null && parameter.AreEquivalent(argument);
			}

			public int GetHashCode(StType obj)
			{
				return obj.GetHashCode();
			}
		}

		private static readonly TypeEquivalenceComparer _typeComparer = new TypeEquivalenceComparer();

		public IEnumerable<ProgramError> Analize(SyntaxNode node, ProgramEnvironment environment)
		{
			if(!(node.InnerNode is FunctionInvocationExpression f))
			{
				yield break;
			}

			var signature = environment.GetFunction(f.Name);

			if(signature == null)
			{
				yield break;
			}

			var argumentTypes = signature.Arguments.Select(a => a.Type);
			var childTypes = node.Children.Select(n => n.Type);

			// SequenceEqual also fails on a count mismatch, so calling a one-parameter function
			// with two arguments reports the same error as a wrong argument type.
			if (!argumentTypes.SequenceEqual(childTypes, _typeComparer))
			{
				//3. SingleFunctionInvocationWrongArgumets
				string text = string.Format(Resources.ProgramError_FunctionInvocationWrongArguments, signature.Name);

				yield return new ProgramError(f, text, environment.SourceFile);
			}
		}
	}
}
