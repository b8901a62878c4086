/*
 * Turns parsed declaration statements into variable objects and resolves type statements into
 * StType values, as shared helpers for the analyzers that build environments. Each declaration
 * group can list several names, and each name becomes one variable with the group's type. That
 * type is wrapped in an ArrayType with the group's dimensions when the group is an array
 * declaration. The nested comparers treat variables or functions whose names match, ignoring case,
 * as equal, so callers can remove duplicates with Distinct.
 */
using ElreVio.STLanguage.SyntaxTree.Statements;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.STLanguage.SyntaxTree.Analyzers
{
	public abstract class EnviormentAnalyzer
	{
		/// <summary>
		/// Equality ignores case, and the hash uses the lower-cased name, so "Count" and "COUNT"
		/// compare equal and hash alike. GetHashCode throws on a null Name.
		/// </summary>
		protected class VariableComparer : IEqualityComparer<IVariable>
		{
			public bool Equals(IVariable x, IVariable y)
			{
				return string.Equals(x?.Name, y?.Name, System.StringComparison.OrdinalIgnoreCase);
			}

			public int GetHashCode(IVariable obj)
			{
				return obj.Name.ToLower().GetHashCode();
			}
		}

		protected class FunctionComparer : IEqualityComparer<IFunction>
		{
			public bool Equals(IFunction x, IFunction y)
			{
				return string.Equals(x?.Name, y?.Name, System.StringComparison.OrdinalIgnoreCase);
			}

			public int GetHashCode(IFunction obj)
			{
				return obj.Name.ToLower().GetHashCode();
			}
		}

		/// <summary>
		/// Keeps declaration order and does not remove repeated names; callers that need unique
		/// names deduplicate afterwards.
		/// </summary>
		protected static  List<IVariable> SelectVariables(IEnumerable<DeclarationStatement> vars, VariableScope scope)
		{
			var variables = new List<IVariable>();

			foreach (var variableGroup in vars)
			{
				var newVariables = variableGroup.Variables.Select(v => CreateVariable(variableGroup, v.Name, scope));

				variables.AddRange(newVariables);
			}

			return variables;
		}


		/// <summary>
		/// Unlike SelectVariables, these variables take no scope but carry each group's default
		/// value, shared by every name in the group.
		/// </summary>
		protected static List<IInternalVariable> SelectInternalVariables(IEnumerable<DeclarationStatement> vars)
		{
			var variables = new List<IInternalVariable>();

			foreach (var variableGroup in vars)
			{
				var newVariables = variableGroup.Variables.Select(v => CreateInternalVariable(variableGroup, v.Name));

				variables.AddRange(newVariables);
			}

			return variables;
		}

		/// <summary>
		/// A null type statement yields StType.Undefined rather than throwing, so a function
		/// declared without a type still gets a signature.
		/// </summary>
		protected static StType SelectType(TypeStatement typeStatement)
		{
			if (typeStatement is ArrayTypeStatement a)
			{
				return new ArrayType(StType.TryGetDefaultTypes(a.Value), a.Dimensions);
			}
			else if(typeStatement != null)
			{
				return StType.TryGetDefaultTypes(typeStatement.Value);
			}
			else
			{
				return StType.Undefined;
			}
		}

		private static IVariable CreateVariable(DeclarationStatement variableGroup, string variableName, VariableScope scope)
		{
			if (variableGroup is ArrayDeclarationStatement a)
			{
				return new Variable(variableName, new ArrayType(StType.TryGetDefaultTypes(a.Type), a.Dimensions), scope);
			}
			else
			{
				return new Variable(variableName, StType.TryGetDefaultTypes(variableGroup.Type), scope);
			}
		}


		private static IInternalVariable CreateInternalVariable(DeclarationStatement variableGroup, string variableName)
		{
			if (variableGroup is ArrayDeclarationStatement a)
			{
				return new LocalVariable(variableName, new ArrayType(StType.TryGetDefaultTypes(a.Type), a.Dimensions), a.DefaultValue);
			}
			else
			{
				return new LocalVariable(variableName, StType.TryGetDefaultTypes(variableGroup.Type), variableGroup.DefaultValue);
			}

			
		}
	}
}
