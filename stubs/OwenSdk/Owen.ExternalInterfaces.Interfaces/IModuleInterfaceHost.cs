// Stand-in for the IDE SDK's host interface of an interface module (RS-485); stubs/Host implements it.
using System.Collections.Generic;
using Owen.ProgrammableRelay;

namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IModuleInterfaceHost : IModuleHost, IShowingMessage, ISelectVariableDescriptor
    {
        IVariableCollectionController GetVariableCollectionController();

        uint GetFreeSlotNumber();

        object GetInterfaceDefaultSettings();

        void SetInterfaceDefaultSettings(object defaultSettings);

        IVariableFunctionManager GetVariableFunctionManager();

        bool GetFreeModbusAddress(IRs485DeviceInfo deviceInfo, VariableType variableType, IEnumerable<StorageDescription> storages, out uint register, out uint bit);
    }
}
