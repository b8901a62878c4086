namespace UniversalInputOutputModule.Serialization;

using Owen.ProgrammableRelay;

/// <summary>Модель описания параметров устройств для сохранения.</summary>
public class ParameterDescriptionStoreModel
{
    /// <summary>Внутреннее имя параметра.</summary>
    public string Name { get; init; }

    /// <summary>Внутреннее имя типа параметра.</summary>
    public string TypeName { get; init; }

    /// <summary>Индекс параметра для целевого устройства.</summary>
    public int Index { get; init; }

    /// <summary>Описание параметра.</summary>
    public string Description { get; init; }

    /// <summary>Значение параметра по умолчанию.</summary>
    public string DefaultValue { get; init; }

    /// <summary>Отображаемое англоязычное имя параметра.</summary>
    public string DisplayName { get; init; }

    /// <summary>Имя группы параметров.</summary>
    public string GroupName { get; init; }

    /// <summary>Указывает, что параметр доступен только для чтения.</summary>
    public bool IsReadOnly { get; init; }

    /// <summary>Указывает, что является «виртуальным» параметром.</summary>
    public bool IsVirtual { get; init; }

    /// <summary>Указывает, что параметр доступен только для записи.</summary>
    public bool IsWriteOnly { get; init; }

    /// <summary>Максимально допустимое значение параметра.</summary>
    public string MaxValue { get; init; }

    /// <summary>Минимально допустимое значение параметра.</summary>
    public string MinValue { get; init; }

    /// <summary>Зависимость работоспособности параметра для сенсоров, датчиков и тд.</summary>
    public ParameterDescriptionDependencyStoreModel ParameterDescriptionDependency { get; init; }

    /// <summary>
    /// Limits and the default are kept as strings, so they are persisted without any type
    /// conversion.
    /// </summary>
    internal static ParameterDescriptionStoreModel From(ParameterDescription model)
    {
        return new ParameterDescriptionStoreModel
               {
                   MaxValue = model.MaxValue,
                   DefaultValue = model.DefaultValue,
                   Description = model.Description,
                   DisplayName = model.DisplayName,
                   Index = model.Index,
                   GroupName = model.GroupName,
                   IsReadOnly = model.IsReadOnly,
                   IsVirtual = model.IsVirtual,
                   IsWriteOnly = model.IsWriteOnly,
                   MinValue = model.MinValue,
                   Name = model.Name,
                   TypeName = model.TypeName,
                   ParameterDescriptionDependency = model.UsageDependsOn == null
                                                        ? null
                                                        : ParameterDescriptionDependencyStoreModel.From(model.UsageDependsOn)
               };
    }

    /// <summary>Создает дескриптор модели.</summary>
    public ParameterDescription CreateParameterDescription()
    {
        // Name, type name and index go through the constructor. Everything else is set afterwards,
        // and the dependency is recreated only when one was stored.
        return new ParameterDescription(Name, TypeName, Index)
               {
                   Description = Description, DefaultValue = DefaultValue, DisplayName = DisplayName,
                   GroupName = GroupName, IsReadOnly = IsReadOnly, IsVirtual = IsVirtual, IsWriteOnly = IsWriteOnly,
                   MaxValue = MaxValue, MinValue = MinValue,
                   UsageDependsOn = ParameterDescriptionDependency?.CreateParameterDescriptionDependency()
               };
    }
}
