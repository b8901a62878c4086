using System;
using CommandProcessor;

namespace MasterModbus.Messages.Commands
{
    /// <summary>
    /// Gives the host the new register layout of a variable after a register change. The host answers
    /// VariablesIntersectedResult when the layout overlaps other variables, and then keeps the old one.
    /// </summary>
    public sealed class ChangeVariableRegisterCommand : Command
    {
        public VariableType Type { get; }

        public uint Register { get; }

        public int RegisterCount { get; }

        public uint Bit { get; }

        public ModbusFunction Function { get; }

        public Guid VariableUniqueId { get; }

        public Guid DeviceUniqueId { get; }

        public ChangeVariableRegisterCommand(VariableType type, uint register, int registerCount, uint bit,
            ModbusFunction function, Guid variableUniqueId, Guid deviceUniqueId)
        {
            Type = type;
            Register = register;
            RegisterCount = registerCount;
            Bit = bit;
            Function = function;
            VariableUniqueId = variableUniqueId;
            DeviceUniqueId = deviceUniqueId;
        }
    }
}
