/*
 * Maps a transition condition, either a button event or a variable descriptor, to a condition
 * store model and back. Any other value, null included, throws NotSupportedException without a
 * message.
 */
using System;
using ElreVio.Visualization.Infrastructure.Details.Serialization.StoreModels.LoopAggregate;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.LoopAggregate;

public sealed class TransitionTranslator
{
    public static BaseTransitionConditionStoreModel To(object value) =>
        value switch
        {
            ButtonEvent ev => ButtonEventConditionStoreModel.From(ev),
            IVariableDescriptor variableDescriptor => VariableConditionStoreModel.From(variableDescriptor),
            _ => throw new NotSupportedException()
        };

    public static object From(BaseTransitionConditionStoreModel storeModel)
    {
        return storeModel switch
        {
            ButtonEventConditionStoreModel model => model.CreateButtonEvent(),
            VariableConditionStoreModel model => model.VariableUId,
            _ => throw new NotSupportedException()
        };
    }
}
