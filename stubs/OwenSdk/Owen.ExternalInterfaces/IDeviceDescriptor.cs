// Stand-in for the IDE SDK's host interface that describes the current device; stubs/Host implements it.
using Owen.ProgrammableRelay;

namespace Owen.ExternalInterfaces
{
    public interface IDeviceDescriptor
    {
        DeviceDescription GetDeviceDescription();
    }
}
