/*
 * Checks the types in a FOR loop's counter, limit and optional step, and yields one error for each
 * failed check; any other node yields nothing. The limit's type is read from its child SyntaxNode,
 * so it expects those children to be typed already, as ExpressionTypeAnalizer does. The step's
 * type is read from the statement itself.
 */
using ElreVio.STLanguage.Properties;
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SyntaxTree.Statements;
using System.Collections.Generic;

namespace ElreVio.STLanguage.SyntaxTree.Analyzers
{
	//2.4 For-do loop specific UCAs
	public class ForDoAnalizer : IExpressionAnalizer
	{
		public IEnumerable<ProgramError> Analize(SyntaxNode node, ProgramEnvironment environment)
		{
			if(!(node.InnerNode is ForStatement forStatement))
			{
				yield break;
			}

			var counterAssignment = forStatement.CounterVariable;
			var counter = environment.GetVariable(counterAssignment.Target.Identifier);

			if (counter == null)
			{
				//CounterVariableDeclared 
				string text = string.Format(Resources.ProgramError_VariableIsNotDeclared, counterAssignment.Target.Identifier);

				yield return new ProgramError(counterAssignment, text, environment.SourceFile);
			}
			else if(counter.Type != StType.Int)
			{
				//CounterVariableType
				yield return new ProgramError(counterAssignment, Resources.ProgramError_CounterMustBeOfTypeInt, environment.SourceFile);
			}		

			// The limit's node is found among the children by matching its inner expression
			// object.
			var limitNode = AnalizerHelper.SelectByInner(node.Children, forStatement.Limit);

			//LimitVariableType
			if (!StType.Int.AreEquivalent(limitNode.Type))
			{
				yield return new ProgramError(limitNode.InnerNode, Resources.ProgramError_LimitMustBeOfTypeInt, environment.SourceFile);
			}
			if(forStatement.Iterator != null && !StType.Int.AreEquivalent(forStatement.Iterator.Type))
			{
				yield return new ProgramError(forStatement.Iterator, Resources.ProgramError_IteratorMustBeOfTypeUdint, environment.SourceFile);
			}
		}
	}
}
