// Stand-in for the IDE SDK's Modbus write functions (the value is the function code).
using System.ComponentModel;

namespace Owen.ProgrammableRelay
{
    public enum Rs485WriteFunction
    {
        [Description("None")]
        NoFunction = 0,
        [Description("Write single coil (5)")]
        WriteSingleCoil = 5,
        [Description("Write single register (6)")]
        WriteSingleRegister = 6,
        [Description("Write multiple coils (15)")]
        WriteMultipleCoils = 15,
        [Description("Write multiple registers (16)")]
        WriteMultipleRegisters = 16
    }
}
