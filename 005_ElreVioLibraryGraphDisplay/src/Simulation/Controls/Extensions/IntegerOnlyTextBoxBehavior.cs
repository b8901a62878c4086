/*
 * Accepts typed or pasted text only if the result parses as a uint; the minus check also refuses
 * "-0", which would otherwise parse.
 */
using System;

namespace ElreVio.LibraryGraphDisplay.Simulation.Controls.Extensions
{
    internal class IntegerOnlyTextBoxBehavior : MaskedTextBoxBehavior
    {
        protected override bool IsValid(string input)
        {
            return !input.StartsWith("-") && uint.TryParse(input, out uint _);
        }
    }
}
