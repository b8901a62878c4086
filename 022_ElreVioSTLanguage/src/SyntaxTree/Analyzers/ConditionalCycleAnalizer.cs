/*
 * A generic check, specialised by its type argument, that a conditional statement's condition has
 * type StType.Bool. The condition's type is read from its wrapping child node. If the type
 * differs, one error is placed on the condition expression.
 */
using ElreVio.STLanguage.Properties;
using ElreVio.STLanguage.SourceModel;
using ElreVio.STLanguage.SyntaxTree.Statements;
using System;
using System.Collections.Generic;

namespace ElreVio.STLanguage.SyntaxTree.Analyzers
{
    public abstract class ConditionalCycleAnalizer<T> : IExpressionAnalizer where T : ConditionalStatement
    {
        public IEnumerable<ProgramError> Analize(SyntaxNode node, ProgramEnvironment environment)
        {
            if (!(node.InnerNode is T condition))
                yield break;

            var conditionExpression = node.Children.SelectByInner(condition.Condition);

            if (conditionExpression.Type != StType.Bool)
            {
                yield return new ProgramError(conditionExpression.InnerNode, Resources.ProgramError_CycleConditionShouldBeOfBoolType, environment.SourceFile);
            }
        }
    }
}
