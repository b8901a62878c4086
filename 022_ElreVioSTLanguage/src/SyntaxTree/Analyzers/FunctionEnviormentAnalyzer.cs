/*
 * Builds the scope for a function body from its input variables, which become public, and its
 * local variables, plus a return variable tied to the function's signature. It registers the
 * signature with the parent scope, when there is one, so callers outside can resolve the function.
 * The new environment also holds the signature itself, so the body can look it up without going
 * through enclosing scopes.
 */
using System.Collections.Generic;
using System.Linq;
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SyntaxTree.Statements;

namespace ElreVio.STLanguage.SyntaxTree.Analyzers
{
	public class FunctionEnviormentAnalyzer : EnviormentAnalyzer
	{
		public static ProgramEnvironment CreateEnviorment(FunctionStatement function, ProgramEnvironment parent, AbstractSyntaxTree tree)
		{
			var variables = SelectVariables(function.InputVariables.Variables, VariableScope.Public);
			var functionInnerVariables = SelectInternalVariables(function.LocalVariables.Variables);

			var signature = new Function(function.Name, SelectType(function.Type), variables, functionInnerVariables, false);
			var returnVariable = new FunctionReturnVariable(signature);

			// Distinct keeps the first name it meets, so a local beats an input with the same
			// name, and both beat the return variable. Lower-cased keys after a case-insensitive
			// Distinct mean ToDictionary cannot hit a duplicate key; for example, local X and
			// input x leave only the local.
			var allVariables =
				functionInnerVariables.Concat(variables).Append(returnVariable)
				.Distinct(new VariableComparer())
				.ToDictionary(v => v.Name.ToLower(), v => v);

			parent?.AddFunctionToScope(signature);

			//Signature is defined here, so it does not have to pass through enclosing scopes
			var localSignatures = 
				new Dictionary<string, IFunction> {
					{ signature.Name.ToLower(), signature } 
				};


			return new ProgramEnvironment(allVariables, localSignatures, parent, tree.SourceFile);
		}
	}
}
