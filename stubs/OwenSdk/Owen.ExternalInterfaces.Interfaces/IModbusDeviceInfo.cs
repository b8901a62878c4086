// Stand-in for the IDE SDK's Modbus data of a device for the program builder.
using System.Collections.Generic;
using Owen.General.Interfaces;
using Owen.ProgrammableRelay.Interfaces;

namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IModbusDeviceInfo
    {
        IEnumerable<IModbusVariableInfo> GetModbusVariables();

        IRealVariable GetStatusRealVariable(ISeries200BuilderFacade builderFacade);

        IRealVariable GetEnablePollingRealVariable(ISeries200BuilderFacade builderFacade);
    }
}
