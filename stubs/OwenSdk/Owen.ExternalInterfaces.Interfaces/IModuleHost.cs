// Stand-in for the IDE SDK's host interface handed to every module; stubs/Host implements it.
using Owen.ProgrammableRelay;

namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IModuleHost
    {
        DeviceDescription GetDeviceDescription();
    }
}
