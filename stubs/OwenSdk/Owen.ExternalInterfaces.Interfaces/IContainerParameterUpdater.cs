// Stand-in for the IDE SDK's host interface told of each edited container parameter (the project is then modified); stubs/Host implements it.
using Owen.DeviceContainersVer2.Entities;

namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IContainerParameterUpdater
    {
        void OnParameterChanged(string containerName, Parameter parameter);
    }
}
