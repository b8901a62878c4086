// Stand-in for the IDE SDK's variable of an RS-485 device as the host sees it.
using System;
using Owen.ProgrammableRelay;

namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IRs485VariableInfo
    {
        Guid VariableId { get; set; }

        string Name { get; set; }

        VariableType Type { get; set; }

        uint Register { get; set; }

        uint Bit { get; set; }

        string Comment { get; set; }

        IRs485DeviceInfo DeviceModelInfo { get; set; }

        int GetRegisterCount();
    }
}
