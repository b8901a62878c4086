// Stand-in for the IDE SDK's maker of a module's model for a device.
using Owen.ExternalInterfaces.BoundaryObjects;

namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IModelFactory
    {
        IModelInfo CreateModel(DeviceInfo deviceInfo);
    }
}
