/*
 * Storage mirror of ParameterDescriptionDependency. From and CreateParameterDescriptionDependency
 * copy the same three properties in opposite directions.
 */
namespace UniversalInputOutputModule.Serialization;

using Owen.ProgrammableRelay;

/// <summary>Модель зависимости Параметра для сохранения.</summary>
public class ParameterDescriptionDependencyStoreModel
{
    /// <summary>Имя параметра от которого зависит данный параметр для активации.</summary>
    public string ParameterByName { get; init; }

    /// <summary>Значение при котором параметр доступен.</summary>
    public string UsableWhenValueIs { get; init; }

    /// <summary>Способ проверки зависимости параметра.</summary>
    public bool ShouldBeEqual { get; init; }

    /// <summary>
    /// ParameterDescriptionStoreModel.From calls this only for a non-null dependency and stores
    /// null otherwise. A new dependency property needs a matching line in both methods, or it is
    /// lost on save or load.
    /// </summary>
    internal static ParameterDescriptionDependencyStoreModel From(ParameterDescriptionDependency m)
    {
        return new ParameterDescriptionDependencyStoreModel
               {
                   ParameterByName = m.ParameterByName,
                   ShouldBeEqual = m.ShouldBeEqual,
                   UsableWhenValueIs = m.UsableWhenValueIs
               };
    }

    internal ParameterDescriptionDependency CreateParameterDescriptionDependency()
    {
        return new ParameterDescriptionDependency
               {
                   ParameterByName = ParameterByName, ShouldBeEqual = ShouldBeEqual,
                   UsableWhenValueIs = UsableWhenValueIs
               };
    }
}
