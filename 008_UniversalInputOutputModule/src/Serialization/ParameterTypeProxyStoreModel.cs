/*
 * Storage wrapper that holds a proxy snapshot's type descriptions as they are, unlike
 * InputOutputStoreModel, which converts each one into a ParameterTypeDescriptionStoreModel.
 */
namespace UniversalInputOutputModule.Serialization;

using Owen.ProgrammableRelay;

using UniversalInputOutputModule.Helper;

/// <summary>Модель описания типов параметров для сохранения.</summary>
public class ParameterTypeProxyStoreModel
{
    /// <summary>Описание типов устройства.</summary>
    public ParameterTypeDescription[] ParameterTypeDescriptions { get; init; }

    internal static ParameterTypeProxyStoreModel From(ParameterTypeProxySnapshot snapshot)
    {
        return new ParameterTypeProxyStoreModel
               {
                   ParameterTypeDescriptions = snapshot.TypeDescriptions
               };
    }
}
