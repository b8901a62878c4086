namespace UniversalInputOutputModule.Models;

using Owen.ProgrammableRelay;

/// <summary>Представление параметра устройства в требуемом формате.</summary>
public sealed class ParameterModelSnapshot
{
    /// <summary>Значение параметра.</summary>
    public object ParameterValue { get; }

    /// <summary>Запасное значение параметра.</summary>
    public object DefaultValue { get; }

    /// <summary>Модель дескриптора параметра.</summary>
    public ParameterDescription Description { get; }

    /// <summary>Конструктор.</summary>
    /// <param name="parameterValue">Значение параметра.</param>
    /// <param name="defaultValue">Запасное значение параметра.</param>
    /// <param name="description">Модель дескриптора параметра.</param>
    public ParameterModelSnapshot(object parameterValue, object defaultValue, ParameterDescription description)
    {
        ParameterValue = parameterValue;
        DefaultValue = defaultValue;
        Description = description;
    }
}
