using System;
using System.Collections.Generic;
using System.Linq;
using ElreVio.STLanguage.Properties;
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SyntaxTree.Expressions;
using ElreVio.STLanguage.SyntaxTree.Statements;

namespace ElreVio.STLanguage.SyntaxTree.Analyzers
{
	/// <summary>
	/// Walks an expression subtree, writes an StType into each SyntaxNode's Type and yields type
	/// errors. Analize dispatches on the inner node's runtime type, and most handlers recurse into
	/// the children first so the children's types are set before the parent reads them. Every
	/// handler is an iterator, so types are assigned only while the returned sequence is
	/// enumerated; a caller that never enumerates it leaves the nodes untyped.
	/// </summary>
	public class ExpressionTypeAnalizer : IExpressionAnalizer
	{
		public IEnumerable<ProgramError> Analize(SyntaxNode node, ProgramEnvironment environment)
		{
			switch (node.InnerNode)
			{
				// Integer literals are typed AnyNumber, not Int, so a binary expression can take
				// the other operand's type when IsBaseTypeOf holds.
				case IntegerExpression _:
					return AnalizeLiteralNode(node, StType.AnyNumber);

				case FloatExpression _:
					return AnalizeLiteralNode(node, StType.Real);

				case BooleanExpression _:
					return AnalizeLiteralNode(node, StType.Bool);

				case VariableExpression v:
					return AnalizeVariableExpression(node, v, environment);

				case FunctionInvocationExpression f:
					return AnalizeFunctionExpression(node, f, environment);

				// This case has to stay above the general BinaryExpression case, which would
				// otherwise also match comparisons and leave them without the Bool result type.
				case ComparsionBinaryExpression b:
					return AnalizeComparsionBinaryExpression(node, b, environment);

				case BinaryExpression b:
					return AnalizeBinaryExpression(node, b, environment);

				case NegationExpression p:
					return AnalizeNegationExpression(node, environment);

				case NotExpression n:
					return AnalizeNotExpression(node, environment);

				case GroupingExpression g:
					return AnalizeGroupingExpression(node, environment);

				case ArrayIndexInvocationExpression ai:
					return AnalizeArrayIndexInvocationExpression(node, ai, environment);

				case BitAccessExpression ba:
					return AnalizeBitAccessExpression(node, ba, environment);
					
				// Any other node kind yields no errors and its Type is left as it was.
				default:
					return Enumerable.Empty<ProgramError>();
			}
		}

		/// <summary>
		/// Only the target child is analyzed here; the bit index is read straight from
		/// ba.Bit.Value. For example, x.32 on an Int variable, or x.3 on a Real one, reports
		/// BitAccesssMustBeIntInRange. The result is Bool even after an error.
		/// </summary>
		private IEnumerable<ProgramError> AnalizeBitAccessExpression(SyntaxNode node, BitAccessExpression ba, ProgramEnvironment environment)
		{
			//The first child is target of bit access, the second is index of bit
			var bitExpressionTarget = node.Children[0];

			// A non-variable target is reported, but analysis goes on, so any errors inside the
			// target are still yielded.
			if(bitExpressionTarget.InnerNode is VariableExpression == false)
			{
				yield return new ProgramError(
					node.InnerNode, 
					Resources.ProgramError_BitAccessCanBeAppliedOnlyToAVariable,
					environment.SourceFile);
			}

			var bitExpressionAnalysisResults = Analize(bitExpressionTarget, environment);

			foreach(var item in bitExpressionAnalysisResults)
			{
				yield return item;
			}

			if (bitExpressionTarget.Type != StType.Int 
				|| ba.Bit.Value > 31)
			{
				yield return new ProgramError(
					node.InnerNode,
					Resources.ProgramError_BitAccesssMustBeIntInRange,
					environment.SourceFile);
			}

			node.Type = StType.Bool;
		}

		/// <summary>
		/// Child 0 is skipped by the index check, and each later child that is not Int-equivalent
		/// gets its own error. When the name is unknown or is not an array, node.Type is left
		/// unset.
		/// </summary>
		private IEnumerable<ProgramError> AnalizeArrayIndexInvocationExpression(SyntaxNode node, ArrayIndexInvocationExpression ai, ProgramEnvironment environment)
		{
			var childErrors = AnalizeChildren(node, environment);

			foreach (var item in childErrors)
			{
				yield return item;
			}

			foreach (var c in node.Children.Skip(1).Where(c => !StType.Int.AreEquivalent(c.Type)))
			{
				yield return new ProgramError(
					c.InnerNode, 
					Resources.ProgramError_ArrayIndexMustBeInt, 
					environment.SourceFile);
			}

			var variable = environment.GetVariable(ai.Name);

			if(variable == null)
			{
				string text = string.Format(Resources.ProgramError_VariableIsNotDeclared, ai.Name);

				yield return new ProgramError(node.InnerNode, text, environment.SourceFile);
			}
			else
			{
				if (variable.Type is ArrayType a)
				{
					node.Type = a.ElementType;
				}
				else
				{
					string text = string.Format(Resources.ProgramError_VariableIsNotDeclared, ai.Name);

					yield return new ProgramError(node.InnerNode, text, environment.SourceFile);
				}
			}
			
		}

		private IEnumerable<ProgramError> AnalizeGroupingExpression(SyntaxNode node, ProgramEnvironment environment)
		{
			var childErrors = Analize(node.Children[0], environment);

			foreach (var item in childErrors)
			{
				yield return item;
			}

			node.Type = node.Children[0].Type;
		}

		/// <summary>
		/// The result is Bool even when the operand is not, so the enclosing expression does not
		/// report a second mismatch.
		/// </summary>
		private IEnumerable<ProgramError> AnalizeNotExpression(SyntaxNode node, ProgramEnvironment environment)
		{
			var child = node.Children[0];
			var childErrors = Analize(child, environment);

			foreach (var item in childErrors)
			{
				yield return item;
			}

			if (child.Type != StType.Bool)
			{
				yield return new ProgramError(
					node.InnerNode, 
					Resources.ProgramError_CanNegateOnlyBoolExpression, 
					environment.SourceFile);
			}

			node.Type = StType.Bool;
		}

		/// <summary>
		/// The node takes the operand's type, so the negation of a Real stays Real.
		/// </summary>
		private IEnumerable<ProgramError> AnalizeNegationExpression(SyntaxNode node, ProgramEnvironment environment)
		{
			var child = node.Children[0];
			var childErrors = Analize(child, environment);

			foreach (var item in childErrors)
			{
				yield return item;
			}

			if (!child.Type.AreEquivalent(StType.AnyNumber))
			{
				yield return new ProgramError(
					node.InnerNode, 
					Resources.ProgramError_CanNegateOnlyIntAndRealTypes, 
					environment.SourceFile);
			}

			// A minus sign applied directly to an integer literal, such as -5, is reported, while
			// -x and -5.0 are not.
			if(child.InnerNode is IntegerExpression)
			{
				yield return new ProgramError(
					node.InnerNode, 
					Resources.ProgramError_CanBeOnlyPositiveNumber, 
					environment.SourceFile);
			}

			node.Type = child.Type;
		}

		/// <summary>
		/// Operands are checked exactly as for arithmetic, and then the type chosen there is
		/// replaced by Bool.
		/// </summary>
		private IEnumerable<ProgramError> AnalizeComparsionBinaryExpression(SyntaxNode node, ComparsionBinaryExpression b, ProgramEnvironment environment)
		{
			var errors = AnalizeBinaryExpression(node, b, environment);

			foreach (var item in errors)
			{
				yield return item;
			}

			node.Type = StType.Bool;
		}

		private IEnumerable<ProgramError> AnalizeBinaryExpression(SyntaxNode node, BinaryExpression b, ProgramEnvironment environment)
		{
			var childErrors = AnalizeChildren(node, environment);

			foreach (var item in childErrors)
			{
				yield return item;
			}

			if (node.Children.Any(c => c.Type == StType.Undefined))
			{
				//In this case the child analysis would produce many repetitive errors,
				//Code with undefined type is found useless
				yield break;
			}

			var leftType = node.Children[0].Type;
			var rightType = node.Children[1].Type;

			// A mismatch is reported only when neither type is equivalent to the other, so the
			// check holds in either operand order.
			if (!leftType.AreEquivalent(rightType) &&
				!rightType.AreEquivalent(leftType))
			{
				yield return new ProgramError(
					node.InnerNode, 
					Resources.ProgramError_TypesDoNotMatch, 
					environment.SourceFile);
			}

			//If any of the children is real, the whole expression has real type
			node.Type = (leftType.IsBaseTypeOf(rightType) ? rightType : leftType);

			// This check runs on the unified operand type before the power and modulo overrides
			// below. For example, 7 MOD 2 is checked as AnyNumber and only afterwards becomes Int.
			if (!b.SupportedTypes.Any(s => node.Type.AreEquivalent(s)))
			{
				string text = string.Format(Resources.ProgramError_ExpressionDoesNotSupportNodeOfType, b, node.Type);

				yield return new ProgramError(node.InnerNode, text, environment.SourceFile);
			}

			// A power is REAL, also of two literals, as the compiler computes it in REAL; a remainder
			// of two literals is UDINT, as the device's Mod takes integers.
			if (b is PowerOfExpression)
				node.Type = StType.Real;
			else if (b is ModuloExpression && node.Type == StType.AnyNumber)
				node.Type = StType.Int;
		}

		/// <summary>
		/// Arguments are analyzed only when the signature has a defined return type. A known
		/// function with an undefined type yields nothing, and its argument nodes stay untyped.
		/// </summary>
		private IEnumerable<ProgramError> AnalizeFunctionExpression(SyntaxNode node, FunctionInvocationExpression f, ProgramEnvironment environment)
		{
			var functionSignature = environment.GetFunction(f.Name);

			node.Type = functionSignature?.Type ?? StType.Undefined;

			//With undefined type is invocation of function invalid, we have to check the child expression
			if (node.Type != StType.Undefined)
			{
				foreach (var error in AnalizeChildren(node, environment))
				{
					yield return error;
				}
			}
			else if(functionSignature == null)
			{
				string text = string.Format(Resources.ProgramError_FunctionIsNotDeclared, f.Name);

				yield return new ProgramError(f, text, environment.SourceFile);
			}
		}

		/// <summary>
		/// On an unknown name the error is yielded and node.Type keeps its previous value.
		/// </summary>
		private IEnumerable<ProgramError> AnalizeVariableExpression(SyntaxNode node, VariableExpression v, ProgramEnvironment environment)
		{
			var variable = environment.GetVariable(v.Name);

			if (variable != null)
			{
				node.Type = variable.Type;
				yield break;
			}
			else
			{
				string text = string.Format(Resources.ProgramError_VariableIsNotDeclared, v.Name);

				yield return new ProgramError(v, text, environment.SourceFile);
			}
		}

		private IEnumerable<ProgramError> AnalizeLiteralNode(SyntaxNode node, StType type)
		{
			node.Type = type;

			yield break;
		}

		/// <summary>
		/// Children are analyzed in order, and their error sequences are concatenated lazily.
		/// </summary>
		private IEnumerable<ProgramError> AnalizeChildren(SyntaxNode node, ProgramEnvironment environment)
		{
			foreach (var child in node.Children)
			{
				foreach (var error in Analize(child, environment))
				{
					yield return error;
				}
			}
		}
	}
}
