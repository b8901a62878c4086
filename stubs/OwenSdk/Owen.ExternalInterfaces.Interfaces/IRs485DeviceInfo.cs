// Stand-in for the IDE SDK's device on an RS-485 interface as the host sees it.
using System;
using System.Collections.Generic;

namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IRs485DeviceInfo
    {
        Guid UniqueId { get; }

        string Name { get; }

        uint Address { get; }

        IEnumerable<IRs485VariableInfo> GetDeviceVariables();

        void AddVariableModel(IRs485VariableInfo variableModel);

        void RemoveVariableModel(IRs485VariableInfo variableModel);
    }
}
