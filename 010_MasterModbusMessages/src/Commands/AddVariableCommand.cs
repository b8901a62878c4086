using System;
using CommandProcessor;

namespace MasterModbus.Messages.Commands
{
    /// <summary>
    /// Asks the host to take in a new variable of a slave device. A disabled polling period is -1.
    /// </summary>
    public sealed class AddVariableCommand : Command
    {
        public Guid VariableUniqueId { get; }

        public string Name { get; }

        public VariableType Type { get; }

        public uint Register { get; }

        public int RegisterCount { get; }

        public uint Bit { get; }

        public ModbusFunction Function { get; }

        public int Period { get; }

        public string Comment { get; }

        public Guid VariableAsCommand { get; }

        public bool ByChanging { get; }

        public Guid DeviceUniqueId { get; }

        /// <summary>
        /// Every value is stored as given, with no range or null checks; the command only carries
        /// them to the host.
        /// </summary>
        public AddVariableCommand(Guid variableUniqueId, string name, VariableType type, uint register,
            int registerCount, uint bit, ModbusFunction function, int period, string comment,
            Guid variableAsCommand, bool byChanging, Guid deviceUniqueId)
        {
            VariableUniqueId = variableUniqueId;
            Name = name;
            Type = type;
            Register = register;
            RegisterCount = registerCount;
            Bit = bit;
            Function = function;
            Period = period;
            Comment = comment;
            VariableAsCommand = variableAsCommand;
            ByChanging = byChanging;
            DeviceUniqueId = deviceUniqueId;
        }
    }
}
