/*
 * Validates the declared type and default value of variable declarations. Array declarations take
 * a separate path that also checks their placement, their dimensions and their initializer list.
 * Other declarations only check that the type is known and that any default value is a literal of
 * that type. Both paths use IsLiteralOfType to match literals.
 */
using ElreVio.STLanguage.Properties;
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SyntaxTree.Expressions;
using ElreVio.STLanguage.SyntaxTree.Statements;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.STLanguage.SyntaxTree.Analyzers
{
    /// <summary>
    /// Validuje initializaci promenne v deklaraci.
    /// </summary>
    public class VariableDeclaraionInitializationAnalizer : IExpressionAnalizer
    {
        public IEnumerable<ProgramError> Analize(SyntaxNode node, ProgramEnvironment environment)
        {
            // Array declarations are matched before plain declarations, so they take the array
            // path. The parent is passed along because array placement depends on the enclosing
            // variable block.
            switch (node.InnerNode)
            {
                case ArrayDeclarationStatement array:
                    return AnalizeArrayDeclaration(array, environment, node?.Parent?.InnerNode);
                case DeclarationStatement declaration:
                    return AnalizeSimpleDeclaration(declaration, environment);
                default:
                    return Enumerable.Empty<ProgramError>();
            }
        }

        private IEnumerable<ProgramError> AnalizeSimpleDeclaration(DeclarationStatement d, ProgramEnvironment environment)
        {
            var type = StType.TryGetDefaultTypes(d.Type);
            if (type == StType.Undefined)
            {
                string errorMsg = string.Format(Resources.ProgramError_UnknownType, d.Type);
                yield return new ProgramError(d, errorMsg, environment.SourceFile);
            }

            // The literal check is skipped for an unknown type, so such a declaration gets only
            // the unknown type error.
            if (d.DefaultValue != null && type != StType.Undefined && !IsLiteralOfType(type, d.DefaultValue))
            {
                string errorMsg = string.Format(Resources.ProgramError_DefaultValueMustBeLiteralOfType, type);
                yield return new ProgramError(d.DefaultValue, errorMsg, environment.SourceFile);
            }
        }

        /// <summary>
        /// Unsigned integer literals fit any type equivalent to AnyNumber, float literals fit only
        /// Real, and bool literals fit only Bool; anything else, such as a computed expression,
        /// fails. For example, INT := 5 and BOOL := TRUE pass, while INT := 5.0 fails.
        /// </summary>
        private static bool IsLiteralOfType(StType type, IExpression exp)
        {
            return exp switch
            {
                LiteralExpression<uint> _ when type.AreEquivalent(StType.AnyNumber) => true,
                LiteralExpression<float> _ when type == StType.Real => true,
                LiteralExpression<bool> _ when type == StType.Bool => true,
                _ => false
            };
        }

        private IEnumerable<ProgramError> AnalizeArrayDeclaration(ArrayDeclarationStatement ad, ProgramEnvironment environment, ISyntaxNode parent)
        {
            // Arrays declared in an input block are rejected, because that block forms the
            // function signature.
            if (parent is VariableStatement parentVariableStatement && parentVariableStatement.Type == DeclarationType.Input)
            {
                yield return new ProgramError(ad, Resources.ProgramError_ArraysInSignatureAreNotSupported, environment.SourceFile);
            }

            var type = StType.TryGetDefaultTypes(ad.Type);
            if (type == StType.Undefined)
            {
                string errorMsg = string.Format(Resources.ProgramError_UnknownType, ad.Type);
                yield return new ProgramError(ad, errorMsg, environment.SourceFile);
            }


            if (ad.Dimensions.Count > 1)
            {
                yield return new ProgramError(ad, Resources.ProgramError_ArrayHaveOnlyOneDimension, environment.SourceFile);
            }
            foreach (var dimension in ad.Dimensions)
            {
                // Each range needs End strictly above Start, so [1..1] is rejected while [1..2] is
                // accepted.
                if (dimension.End <= dimension.Start)
                {
                    yield return new ProgramError(ad, Resources.ProgramError_LeftIsNotLowerThenRightInRange, environment.SourceFile);
                }
            }
            if (ad.DefaultValue != null)
            {
                // Pokud je definovan vychozi vypocet pole musi byt nasedujici.
                // Arr_B : ARRAY[1..3] OF INT := [10, 20, 30];
                if (ad.DefaultValue.Children.IsEmpty())
                {
                    yield return new ProgramError(ad.DefaultValue, Resources.ProgramError_DefaultValueArrayIsEmpty, environment.SourceFile);
                }
                // The lengths of all dimensions are summed. For ARRAY[1..3] this gives 3 - 1 + 1 =
                // 3, so a fourth initial value is reported at the last value.
                int totalLength = ad.Dimensions.Sum(d => d.End - d.Start + 1);
                if (ad.DefaultValue.Children.Count() > totalLength)
                {
                    yield return new ProgramError(ad.DefaultValue.Children.Last(), Resources.ProgramError_DefaultValueExceedsLengthOfArray, environment.SourceFile);
                }

                // Every initial value that is not a literal of the declared type gets its own
                // error, so [10, 2.5, 30] for INT flags only 2.5.
                var unexpectedExpressions = ad.DefaultValue.Children
                    .Where(d => !IsLiteralOfType(type,d));


                foreach (var expression in unexpectedExpressions)
                {
                    string errorMsg = string.Format(Resources.ProgramError_DefaultValueMustBeLiteralOfType, type);
                    yield return new ProgramError(expression, errorMsg, environment.SourceFile);
                }
            }
        }
    }
}
