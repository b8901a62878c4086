/*
 * Converts property validator type names to discriminator values and back, for the serialization
 * store models. The two switches mirror each other: each of the fifteen names maps to one
 * discriminator, and From returns exactly the name that To accepted, so a round trip gives back
 * its input. A new validator needs a case in both switches, otherwise the missing direction
 * throws.
 */
using ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels;

using System;

namespace ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization;

public class PropertyValidatorTranslator
{
    /// <summary>
    /// Matching is exact and case-sensitive. For example, "ValidatorCoordX" yields XCoordinate,
    /// while "validatorcoordx" or null reaches the default case and throws.
    /// </summary>
    internal static PropertyValidatorDiscriminator To(string validatorTypeName)
    {
        switch (validatorTypeName)
        {
            case "ValidatorBooleanTextAfter":
                return PropertyValidatorDiscriminator.BooleanTextAfter;
            case "ValidatorBooleanTextBefore":
                return PropertyValidatorDiscriminator.BooleanTextBefore;
            case "ValidatorBooleanTextFalse":
                return PropertyValidatorDiscriminator.BooleanTextFalse;
            case "ValidatorBooleanTextTrue":
                return PropertyValidatorDiscriminator.BooleanTextTrue;
            // The stored coordinate names use the CoordX/CoordY form while the discriminators are
            // named XCoordinate and YCoordinate, so this mapping is not a plain prefix removal.
            case "ValidatorCoordX":
                return PropertyValidatorDiscriminator.XCoordinate;
            case "ValidatorCoordY":
                return PropertyValidatorDiscriminator.YCoordinate;
            case "ValidatorDateTime":
                return PropertyValidatorDiscriminator.DateTime;
            case "ValidatorDecimalPlaces":
                return PropertyValidatorDiscriminator.DecimalPlaces;
            case "ValidatorDisplayText":
                return PropertyValidatorDiscriminator.DisplayText;
            case "ValidatorElementWidth":
                return PropertyValidatorDiscriminator.ElementWidth;
            case "ValidatorIntFloatMaxValue":
                return PropertyValidatorDiscriminator.IntFloatMaxValue;
            case "ValidatorIntFloatMinValue":
                return PropertyValidatorDiscriminator.IntFloatMinValue;
            case "ValidatorIntFloatTextAfter":
                return PropertyValidatorDiscriminator.IntFloatTextAfter;
            case "ValidatorIntFloatTextBefore":
                return PropertyValidatorDiscriminator.IntFloatTextBefore;
            case "ValidatorIntFloatWidth":
                return PropertyValidatorDiscriminator.IntFloatWidth;
            // Any name not listed above throws NotSupportedException instead of returning a
            // fallback discriminator.
            default:
                throw new NotSupportedException();
        }
    }
    /// <summary>
    /// This is the inverse of To and returns the stored name for a discriminator; for example,
    /// YCoordinate gives "ValidatorCoordY".
    /// </summary>
    internal static string From(PropertyValidatorDiscriminator discriminator)
    {
        switch (discriminator)
        {
            case PropertyValidatorDiscriminator.BooleanTextAfter:
                return "ValidatorBooleanTextAfter";
            case PropertyValidatorDiscriminator.BooleanTextBefore:
                return "ValidatorBooleanTextBefore";
            case PropertyValidatorDiscriminator.BooleanTextFalse:
                return "ValidatorBooleanTextFalse";
            case PropertyValidatorDiscriminator.BooleanTextTrue:
                return "ValidatorBooleanTextTrue";
            case PropertyValidatorDiscriminator.XCoordinate:
                return "ValidatorCoordX";
            case PropertyValidatorDiscriminator.YCoordinate:
                return "ValidatorCoordY";
            case PropertyValidatorDiscriminator.DateTime:
                return "ValidatorDateTime";
            case PropertyValidatorDiscriminator.DecimalPlaces:
                return "ValidatorDecimalPlaces";
            case PropertyValidatorDiscriminator.DisplayText:
                return "ValidatorDisplayText";
            case PropertyValidatorDiscriminator.ElementWidth:
                return "ValidatorElementWidth";
            case PropertyValidatorDiscriminator.IntFloatMaxValue:
                return "ValidatorIntFloatMaxValue";
            case PropertyValidatorDiscriminator.IntFloatMinValue:
                return "ValidatorIntFloatMinValue";
            case PropertyValidatorDiscriminator.IntFloatTextAfter:
                return "ValidatorIntFloatTextAfter";
            case PropertyValidatorDiscriminator.IntFloatTextBefore:
                return "ValidatorIntFloatTextBefore";
            case PropertyValidatorDiscriminator.IntFloatWidth:
                return "ValidatorIntFloatWidth";
            // A discriminator with no case here, such as a new enum member or a cast integer with
            // no named member, throws NotSupportedException.
            default:
                throw new NotSupportedException();
        }
    }
}
