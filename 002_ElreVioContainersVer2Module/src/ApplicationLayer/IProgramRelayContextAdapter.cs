/*
 * Declares what the container module asks of the relay program context. It covers adding a reading
 * or a writing reference from a variable to a container parameter under a path and container name,
 * and removing a reference by variable and parameter id. It also covers finding the variable
 * linked to a device instance's parameter, choosing a variable for a parameter view model, and
 * reporting a parameter rename.
 */
using Owen.DeviceContainersVer2.Entities;
using Owen.ProgrammableRelay;
using System;
using ElreVio.ContainersVer2Module.Infrastructure.Adapters;
using ParameterViewModel = ElreVio.ContainersVer2Module.Infrastructure.Adapters.ParameterViewModel;

namespace ElreVio.ContainersVer2Module.ApplicationLayer
{
    /// <summary>
    /// Контекст ПроРеле
    /// </summary>
    public interface IProgramRelayContextAdapter
    {
        void RemoveVariableReference(Guid variableUniqueId, int parameterUniqueId);

        void AddWritingReferenceToVariable(Guid variableUniqueId, string path, string containerName,
            Parameter parameter);

        void AddReadingReferenceToVariable(Guid variableUniqueId, string path, string containerName,
            Parameter parameter);

        IVariableDescriptor GetLinkedVariableByParameterId(
            Guid deviceInstanceUId, int parameterId);

        IVariableDescriptor SelectVariableForParameter(ParameterViewModel parameterViewModel);

        void OnParameterNameChanged(Guid variableUniqueId, Parameter parameter);
    }
}
