/*
 * Folds a constant expression to its value: integer, float and boolean literals return their
 * stored values, NOT returns the inverse of a boolean constant, and every other expression returns
 * null.
 */
using System.Linq;
using ElreVio.STLanguage.SyntaxTree;
using ElreVio.STLanguage.SyntaxTree.Expressions;

namespace ElreVio.STLanguage.Backend;

internal static class ExpressionEvaluator
{
    public static object Evaluate(IExpression expression)
    {
        switch (expression)
        {
            case IntegerExpression intExpr:
                return intExpr.Value;
            case FloatExpression floatExpr:
                return floatExpr.Value;
            case BooleanExpression boolExpr:
                return boolExpr.Value;
            case NotExpression notExpr:
            {
                // A missing or non-boolean first child makes the result null, so the NOT is not
                // folded.
                return Evaluate(notExpr.Children.FirstOrDefault()) is bool val
                    ? !val
                    : (bool?) null;
            }
            default:
                return null;
        }
    }
}
