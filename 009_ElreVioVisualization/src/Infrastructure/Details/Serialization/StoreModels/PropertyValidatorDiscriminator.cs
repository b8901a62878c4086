/*
 * Assigns fixed numbers 1 through 15 to property validator kinds, with None = 0 as the unset
 * default.
 */
namespace ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels
{
    public enum PropertyValidatorDiscriminator
    {
        None = 0,
        BooleanTextAfter = 1,
        BooleanTextBefore = 2,
        BooleanTextFalse = 3,
        BooleanTextTrue = 4,
        /// <summary>
        /// Explicit values keep each number stable even if members are reordered or new ones are
        /// inserted between them.
        /// </summary>
        XCoordinate = 5,
        YCoordinate = 6,
        DateTime = 7,
        DecimalPlaces = 8,
        DisplayText = 9,
        ElementWidth = 10,
        IntFloatMaxValue = 11,
        IntFloatMinValue = 12,
        IntFloatTextAfter = 13,
        IntFloatTextBefore = 14,
        IntFloatWidth = 15
    }
}
