// Stand-in for the IDE SDK's collection of the project's interfaces, devices and their variables; the IDE implements it.
using System;
using Owen.ExternalInterfaces.Interfaces;
using Owen.ProgrammableRelay;

namespace Owen.ExternalInterfaces
{
    public interface IVariableCollectionController
    {
        void AddInterfaceInfo(IModelInfo interfaceInfo);

        void AddDeviceInfo(IRs485DeviceInfo deviceInfo);

        void AddVariableDescriptorFromModel(IRs485DeviceInfo deviceInfo, IRs485VariableInfo variableInfo, IModuleInterfaceHost host);

        void RemoveVariable(IRs485VariableInfo variableInfo);

        void RemoveDeviceInfo(IRs485DeviceInfo deviceInfo);

        bool CanChangeTypeVariable(Guid variableUId, VariableType newType);
    }
}
