// Stand-in for the IDE SDK's protocols of an RS-485 interface.
using System.ComponentModel;

namespace Owen.ProgrammableRelay.ModbusDefinitions
{
    public enum Rs485Protocol
    {
        [Description("Modbus RTU")]
        ModbusRtu,
        [Description("Modbus ASCII")]
        ModbusAscii,
        [Description("Raw")]
        Raw
    }
}
