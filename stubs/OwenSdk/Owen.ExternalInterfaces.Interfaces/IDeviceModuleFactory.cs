// Stand-in for the IDE SDK's maker of the handler (module) of an extension module type, named by the device package.
namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IDeviceModuleFactory
    {
        IModule CreateDeviceModule(string hardwareDev, IModuleHost host);
    }
}
