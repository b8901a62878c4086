/*
 * Converts screen-document snapshots into serializable store models and back, for three families:
 * drawing primitives, control elements and element properties. Each To overload picks a concrete
 * store model's From, and each From overload asks the store model to build its own snapshot.
 * Element store models call back into the property overloads for their property arrays, so
 * converting one element passes through this class again for every property. Any kind missing from
 * a switch throws NotSupportedException.
 */
using System;
using ElreVio.Visualization.Elements.Elements.Primitives;
using ElreVio.Visualization.Elements.ElementProperties;
using ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.ElementProperties;
using ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements;
using ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements.Primitives;
using ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels.ElementProperties;

namespace ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization;

public sealed class ScreenDocumentTranslator
{
    /// <summary>
    /// Dispatches on the snapshot's runtime type. A null snapshot matches no type arm and falls to
    /// the default arm, where GetType throws NullReferenceException instead of
    /// NotSupportedException.
    /// </summary>
    internal static BasePrimitiveStoreModel To(BasePrimitiveSnapshot snapshot) =>
        snapshot switch
        {
            TextPrimitiveSnapshot primitive => TextPrimitiveStoreModel.From(primitive),
            CustomPathPrimitiveSnapshot primitive => CustomPathPrimitiveStoreModel.From(primitive),
            _ => throw new NotSupportedException(snapshot.GetType().FullName)
        };

    /// <summary>
    /// Dispatches on the TypeName string, not the runtime type, so each key must exactly match,
    /// case included, the literal that the matching store model's CreateElementSnapshot writes
    /// back. For example, a snapshot named "ElementButton" becomes an ElementButtonStoreModel,
    /// which later rebuilds a snapshot with that same name. A null or unknown name reaches the
    /// default arm.
    /// </summary>
    internal static BaseElementStoreModel To(ControlElementSnapshot snapshot) =>
        snapshot.TypeName switch
        {
            "ElementBooleanInput" => ElementBooleanInputStoreModel.From(snapshot),
            "ElementButton" => ElementButtonStoreModel.From(snapshot),
            "ElementClock" => ElementClockStoreModel.From(snapshot),
            "ElementComboBox" => ElementComboBoxStoreModel.From(snapshot),
            "ElementDynamicText" => ElementDynamicTextStoreModel.From(snapshot),
            "ElementIntFloatInput" => ElementIntFloatInputStoreModel.From(snapshot),
            "ElementLabel" => ElementLabelStoreModel.From(snapshot),
            _ => throw new NotSupportedException(snapshot.TypeName)
        };

    internal static BaseElementPropertyStoreModel To(BaseElementPropertySnapshot snapshot)
    {
        // Arms are tested top to bottom, and the compiler rejects an arm whose type an earlier arm
        // already covers, so a new derived type has to go above its base.
        return snapshot switch
        {
            PropertyVariableSnapshot property => PropertyVariableStoreModel.From(property),
            PropertyConstantSnapshot property => PropertyConstantStoreModel.From(property),
            PropertyEnumSnapshot property => PropertyEnumStoreModel.From(property),
            PropertyValueSnapshot property => PropertyValueStoreModel.From(property),
            PropertyDateTimeSnapshot property => PropertyDateTimeStoryModel.From(property),
            PropertyDecimalPlacesSnapshot property => PropertyDecimalPlacesStoreModel.From(property),
            PropertyListStringSnapshot property => PropertyListStringStoreModel.From(property),
            _ => throw new NotSupportedException(snapshot.GetType().FullName)
        };
    }

    internal static BasePrimitiveSnapshot From(BasePrimitiveStoreModel storeModel)
    {
        return storeModel switch
        {
            TextPrimitiveStoreModel primitive => primitive.CreatePrimitiveSnapshot(),
            CustomPathPrimitiveStoreModel primitive => primitive.CreatePrimitiveSnapshot(),
            _ => throw new NotSupportedException(storeModel.GetType().FullName)
        };
    }

    internal static ControlElementSnapshot From(BaseElementStoreModel storeModel)
    {
        // Maps back by the store model's runtime type; the element's name string is restored
        // inside each CreateElementSnapshot, not here.
        return storeModel switch
        {
            ElementBooleanInputStoreModel model => model.CreateElementSnapshot(),
            ElementButtonStoreModel model => model.CreateElementSnapshot(),
            ElementClockStoreModel model => model.CreateElementSnapshot(),
            ElementComboBoxStoreModel model => model.CreateElementSnapshot(),
            ElementDynamicTextStoreModel model => model.CreateElementSnapshot(),
            ElementIntFloatInputStoreModel model => model.CreateElementSnapshot(),
            ElementLabelStoreModel model => model.CreateElementSnapshot(),
            _ => throw new NotSupportedException(storeModel.GetType().FullName)
        };
    }

    internal static BaseElementPropertySnapshot From(BaseElementPropertyStoreModel storeModel)
    {
        // Mirrors the To property switch arm for arm, so a new property kind needs an arm in both
        // switches, or the round trip throws on one side.
        return storeModel switch
        {
            PropertyVariableStoreModel property => property.CreatePropertySnapshot(),
            PropertyConstantStoreModel property => property.CreatePropertySnapshot(),
            PropertyEnumStoreModel property => property.CreatePropertySnapshot(),
            PropertyValueStoreModel property => property.CreatePropertySnapshot(),
            PropertyDateTimeStoryModel property => property.CreatePropertySnapshot(),
            PropertyDecimalPlacesStoreModel property => property.CreatePropertySnapshot(),
            PropertyListStringStoreModel property => property.CreatePropertySnapshot(),
            _ => throw new NotSupportedException(storeModel.GetType().FullName)
        };
    }
}
