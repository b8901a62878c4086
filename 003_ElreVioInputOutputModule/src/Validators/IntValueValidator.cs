/*
 * Integer range checks that accept any object, convert it with Convert.ToInt32 and throw
 * OverflowException when the result falls outside the inclusive range.
 */
using ElreVio.InputOutputModule.Properties;
using System;

namespace ElreVio.InputOutputModule.Validators
{
    internal sealed class IntValueValidator
    {
        internal static void Check(object newValue, int min, int max)
        {
            // Unparsable text becomes a FormatException whose message states the range. An
            // OverflowException from the conversion itself, such as text beyond the int range,
            // passes through with the framework message.
            try
            {
                CheckByOverflow(Convert.ToInt32(newValue), min, max);
            }
            catch (FormatException)
            {
                throw new FormatException(string.Format(Resources.String27, min, max));
            }
        }

        /// <summary>
        /// Runs the same checks as Check but also returns the converted integer, so callers need
        /// not convert a second time.
        /// </summary>
        internal static int CheckAndReturnResult(object newValue, int min, int max)
        {
            try
            {
                int result = Convert.ToInt32(newValue);
                CheckByOverflow(result, min, max);
                return result;
            }
            catch (FormatException)
            {
                throw new FormatException(string.Format(Resources.String27, min, max));
            }
        }

        private static void CheckByOverflow(int value, int min, int max)
        {
            // The range is inclusive: with 0 and 255, both 0 and 255 pass and 256 fails.
            if (value < min || value > max)
            {
                throw new OverflowException(Resources.String26 + "<br/><br/>" + string.Format(Resources.String27, min, max));
            }
        }
    }
}
