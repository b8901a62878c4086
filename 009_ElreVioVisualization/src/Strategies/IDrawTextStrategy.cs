/*
 * Decides whether text can be drawn, given a character-to-integer map of special symbols.
 */
using System.Collections.Generic;

namespace ElreVio.Visualization.Strategies
{
    public interface IDrawTextStrategy
    {
        bool CanDrawText(string text, IDictionary<char, int> specSymbols);
    }
}
