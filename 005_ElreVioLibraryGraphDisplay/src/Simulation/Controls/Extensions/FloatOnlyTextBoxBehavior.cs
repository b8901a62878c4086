/*
 * Accepts text that is a float, or a prefix of one, in invariant culture, with a comma treated as
 * the decimal point; "3," is checked as "3" and passes.
 */
using System.Globalization;
using System.Windows;

namespace ElreVio.LibraryGraphDisplay.Simulation.Controls.Extensions
{
    internal class FloatOnlyTextBoxBehavior : MaskedTextBoxBehavior
    {
        protected override bool IsValid(string input)
        {
            input = input.Replace(",", ".");

            if (input.Length > 0 && input[input.Length - 1] == '.')
            {
                input = input.Substring(0, input.Length-1);
            }

            if (!float.TryParse(input, NumberStyles.Float, CultureInfo.InvariantCulture, out float _))
            {
                // A lone "-" is accepted when the box is empty or when all of its text is selected
                // and being replaced.
                if (!string.IsNullOrEmpty(AssociatedObject.Text) || input != "-")
                {
                    return AssociatedObject.SelectionLength == AssociatedObject.Text.Length && input == "-";
                }
            }

            return true;
        }
    }
}
