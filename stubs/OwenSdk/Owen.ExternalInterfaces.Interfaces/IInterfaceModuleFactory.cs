// Stand-in for the IDE SDK's maker of an interface module for one interface of the device.
using Owen.ProgrammableRelay.Series200;

namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IInterfaceModuleFactory
    {
        IInterfaceModule CreateInterfaceModule(Rs485InterfaceDescription interfaceDescription, IModuleHost host);
    }
}
