// Stand-in for the IDE SDK's giver of the project's device description (the host, or an element).
using Owen.ProgrammableRelay;

namespace Owen.ExternalInterfaces
{
    public interface IDeviceDescriptor
    {
        DeviceDescription GetDeviceDescription();
    }
}
