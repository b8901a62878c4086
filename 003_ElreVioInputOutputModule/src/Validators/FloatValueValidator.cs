/*
 * Inclusive range check for floats, shared by the analog input presenter's Apply methods.
 */
using ElreVio.InputOutputModule.Properties;
using System;

namespace ElreVio.InputOutputModule.Validators
{
    internal sealed class FloatValueValidator
    {
        internal static void Check(float newValue, float min, float max)
        {
            // Both ends are allowed: with 0.01 and 60, exactly 0.01 and exactly 60 pass. The
            // message joins two resource texts with HTML breaks.
            if (newValue < min || newValue > max)
            {
                throw new OverflowException(Resources.String26 + "<br/><br/>" + string.Format(Resources.String27, min, max));
            }
        }
    }
}
