/*
 * Extension helpers for the analyzers: finding the node that wraps a syntax element, pairing
 * sequence elements, and validating identifiers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace ElreVio.STLanguage.SyntaxTree.Analyzers
{
    public static class AnalizerHelper
    {
        /// <summary>
        /// Matches InnerNode to inner by reference and takes the first hit. If none matches, it
        /// throws ArgumentNullException with inner's text as the parameter name.
        /// </summary>
        public static SyntaxNode SelectByInner(this IList<SyntaxNode> nodes, ISyntaxNode inner)
        {
            return nodes.FirstOrDefault(a => a.InnerNode == inner) ?? throw new ArgumentNullException(inner.ToString());
        }

        /// <summary>
        /// Pairs each element with every later one, so [a,b,c] gives (a,b), (a,c), (b,c). source is
        /// enumerated again for each element.
        /// </summary>
        public static IEnumerable<(T, T)> SelectAllPairs<T>(this IEnumerable<T> source)
        {
            return source.SelectMany((a, i) => source.Where((_, j) => i < j), (x, y) => (x, y));
        }

        /// <summary>
        /// An identifier must start with a letter and may not contain a double underscore or end
        /// with one. It must also not be reserved. So 'a_b1' passes, while 'a__b', 'a_' and '_a'
        /// fail.
        /// </summary>
        public static bool IsIdentifierValid(this string identifier)
        {
            return Regex.Match(identifier, "^(?!.*__.*)[a-zA-Z][a-zA-Z0-9_]*(?<!_)$").Success && !ReservedKeyWords.IsReserved(identifier);
        }
    }
}
