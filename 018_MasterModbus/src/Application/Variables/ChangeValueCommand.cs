using System;
using MasterModbus.Domain;

namespace MasterModbus.Application.Variables
{
    /// <summary>
    /// An edit of a variable as the editor holds it: register and bit still as typed text.
    /// BitVisible tells whether the editor shows the bit, so whether the bit counts.
    /// </summary>
    public class ChangeValueCommand
    {
        public VariableType Type { get; }
        public string Name { get; }
        public string Register { get; }
        public int RegisterCount { get; }
        public string Bit { get; }
        public ModbusFunction Function { get; }
        public Guid VariableUid { get; }
        public Guid DeviceUid { get; }
        public bool BitVisible { get; }

        public ChangeValueCommand(VariableType type, string name, string register, int registerCount, string bit,
            ModbusFunction function, Guid variableUid, Guid deviceUid, bool bitVisible)
        {
            Type = type;
            Name = name;
            Register = register;
            RegisterCount = registerCount;
            Bit = bit;
            Function = function;
            VariableUid = variableUid;
            DeviceUid = deviceUid;
            BitVisible = bitVisible;
        }
    }
}
