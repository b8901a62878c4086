/*
 * Accepts partial IPv4 input while typing. A trailing dot is allowed because empty parts are
 * skipped, but a leading dot, "..", or any part that is not 0–255 in at most three digits is
 * refused; "192.168." passes and "300.1" fails.
 */
using System;
using System.Linq;

namespace ElreVio.LibraryGraphDisplay.Simulation.Controls.Extensions
{
    internal class IpInputTextBoxBehavior : MaskedTextBoxBehavior
    {
        protected override bool IsValid(string input)
        {
            return CanBeIp(input);
        }

        private bool CanBeIp(string text)
        {
            if (string.IsNullOrWhiteSpace(text) || text[0] == '.' || text.Contains(".."))
            {
                return false;
            }

            return !text.Split('.').Where(o => o != "").Any(IsNotValidOctet);

            bool IsNotValidOctet(string o) => (!uint.TryParse(o, out uint result) || o.StartsWith("-")) || (result > 255 || o.Length > 3);
        }
    }
}
