namespace UniversalInputOutputModule.Serialization;

using UniversalInputOutputModule.Models;

/// <summary>Модель параметра для сохранения.</summary>
public class ParameterStoreModel
{
    /// <summary>Дескриптор модели параметра.</summary>
    public ParameterDescriptionStoreModel ParameterDescription { get; init; }

    /// <summary>Значение параметра.</summary>
    public object ParameterValue { get; init; }

    /// <summary>Запасное значение параметра.</summary>
    public object DefaultValue { get; init; }

    /// <summary>Создает сохраненную модель на основе посстраненного снимка.</summary>
    public static ParameterStoreModel From(ParameterModelSnapshot snapshot)
    {
        // Values are stored as raw objects. On load their types are restored from the type
        // descriptions, not from the JSON.
        return new ParameterStoreModel
               {
                   ParameterDescription = ParameterDescriptionStoreModel.From(snapshot.Description),
                   ParameterValue = snapshot.ParameterValue,
                   DefaultValue = snapshot.DefaultValue
               };
    }
}
