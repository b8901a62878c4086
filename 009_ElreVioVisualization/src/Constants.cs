/*
 * Holds assembly-internal constants: a symbol width and height, a line offset, two strings, a zero
 * byte and an integer addend.
 */
namespace ElreVio.Visualization
{
    /// <summary>
    /// Общие константы для всего проекта
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Being const, these values are copied into every use at compile time, so a change takes
        /// effect only after rebuilding.
        /// </summary>
        internal const float WidthSymbol = 40f;
        internal const float HeightSymbol = 60f;
        internal const float OffsetLine = 5f;
        internal const string ValueChangingAction = "Value changing";
        internal const string ValueProperty = "Value";
        internal const byte NullSymbol = 0;
        internal const int AdditionToFullSignsCount = 2;
    }
}
