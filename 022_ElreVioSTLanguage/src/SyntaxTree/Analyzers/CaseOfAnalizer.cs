/*
 * Checks CASE statements in two ways: the selector must have an integer type, and no two case
 * labels, across all branches, may share a value. Every unordered pair of labels is tested with
 * inclusive uint bounds. Repeats of the same pair are dropped, and each remaining overlap becomes
 * one error placed on its first label.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElreVio.STLanguage.SyntaxTree.Analyzers
{
    using SourceModel;
    using Expressions;
    using Properties;
    using Statements;

    public class CaseOfAnalizer : IExpressionAnalizer
    {
        public IEnumerable<ProgramError> Analize(SyntaxNode node, ProgramEnvironment environment)
        {
            if (!(node.InnerNode is CaseOfStatement caseOf))
                yield break;

            // The selector's type is read from the child node that wraps it, and SelectByInner
            // throws if no child does. A type failure does not stop the overlap check that
            // follows.
            if (!StType.Int.AreEquivalent(node.Children.SelectByInner(caseOf.Condition).Type))
                yield return new ProgramError(caseOf.Condition, Resources.ProgramError_CaseOfConditionMustBeOfTypeInt, environment.SourceFile);

            var overlaps = caseOf.Cases.SelectMany(c => c.Conditions).SelectAllPairs()
                       .Where(AreOverlaping).Select(pair => new CaseOverlap(pair.Item1, pair.Item2)).Distinct(_comparer);

            foreach (var overlap in overlaps)
            {
                string message = string.Format(Resources.ProgramError_CaseOverlap, overlap.First, overlap.Second);
                yield return new ProgramError(overlap.First, message, environment.SourceFile);
            }
        }

        /// <summary>
        /// Two integer labels overlap when they are equal. Two ranges overlap when they intersect,
        /// and a range overlaps an integer when it contains it. Any other pairing of labels counts
        /// as overlapping.
        /// </summary>
        private bool AreOverlaping((IExpression first, IExpression second) expressions)
        {
            return expressions switch
            {
                (IntegerExpression first, IntegerExpression second) => first.Value == second.Value,
                (RangeExpression first, RangeExpression second) => Overlaping(first, second),
                (RangeExpression first, IntegerExpression second) => Overlaping(first, second),
                (IntegerExpression first, RangeExpression second) => Overlaping(second, first),
                _ => true
            };
        }

        private static readonly OverlapComparer _comparer = new OverlapComparer();
        internal static bool Overlaping(RangeExpression first, RangeExpression second)
        {
            var (firstMin, firstMax) = RangeBoundries(first);
            var (secondMin, secondMax) = RangeBoundries(second);

            // Bounds are inclusive. 1..5 and 5..10 overlap because 1<=10 and 5<=5. 1..4 and 5..10
            // do not, because 5<=4 fails.
            return firstMin <= secondMax && secondMin <= firstMax;
        }

        internal static bool Overlaping(RangeExpression range, IntegerExpression literal)
        {
            var (min, max) = RangeBoundries(range);
            return literal.Value >= min && literal.Value <= max;
        }

        /// <summary>
        /// A bound that is not an integer literal is treated as open: a missing low end becomes 0
        /// and a missing high end becomes uint.MaxValue.
        /// </summary>
        internal static (uint, uint) RangeBoundries(RangeExpression rangeExpression)
        {
            var min = (rangeExpression.Left as IntegerExpression)?.Value ?? 0;
            var max = (rangeExpression.Right as IntegerExpression)?.Value ?? uint.MaxValue;
            return (min, max);
        }

        class CaseOverlap
        {
            public CaseOverlap(IExpression first, IExpression second)
            {
                First = first;
                Second = second;
            }

            public IExpression First { get; }
            public IExpression Second { get; }
        }

        /// <summary>
        /// Two overlaps are equal when they hold the same expressions by reference, in either
        /// order. The XOR hash does not depend on order, so it agrees with Equals.
        /// </summary>
        class OverlapComparer : IEqualityComparer<CaseOverlap>
        {
            public bool Equals(CaseOverlap x, CaseOverlap y) =>
                x != null && y != null && ((x.First == y.First && x.Second == y.Second) || (x.First == y.Second && x.Second == y.First));
            public int GetHashCode(CaseOverlap obj) => obj.First.GetHashCode() ^ obj.Second.GetHashCode();
        }
    }
}
