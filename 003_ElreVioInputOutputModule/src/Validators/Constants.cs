/*
 * Numeric bounds kept as constants; the discrete filter range 0 to 255 matches the Int32Range on
 * DiscreteInputProperties.Filter, and the analog filter values span 0.01 to 60.
 */
namespace ElreVio.InputOutputModule.Validators
{
    internal static class Constants
    {
        internal const int MinDotValue = 0;
        internal const int MaxDotValue = 3;
        internal const float AnalogInputMinFilterValue = 0.01F;
        internal const float AnalogInputMaxFilterValue = 60;
        internal const int DiscreteInputMinFilterValue = 0;
        internal const int DiscreteInputMaxFilterValue = 255;
        internal const float AnalogInputLevel0MinValue = 1;
        internal const float AnalogInputLevel0MaxValue = 8;
        internal const float AnalogInputLevel1MinValue = 2;
        internal const float AnalogInputLevel1MaxValue = 9;
        internal const float AnalogLevelDifference = (float)0.5;
    }
}
