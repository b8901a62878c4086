// Stand-in for the IDE SDK's Modbus read functions (the value is the function code).
using System.ComponentModel;

namespace Owen.ProgrammableRelay
{
    public enum Rs485ReadFunction
    {
        [Description("None")]
        NoFunction = 0,
        [Description("Read coil status (1)")]
        ReadCoilStatus = 1,
        [Description("Read input status (2)")]
        ReadInputStatus = 2,
        [Description("Read holding registers (3)")]
        ReadHoldingRegisters = 3,
        [Description("Read input registers (4)")]
        ReadInputRegisters = 4
    }
}
