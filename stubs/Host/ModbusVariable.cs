// Stand-in for a variable of the IDE's project as its logic context keeps it: here the variables of the
// Modbus master, as the master added and changed them.
using System;
using MasterModbus.Messages;
using MasterModbus.Messages.Commands;

namespace Host
{
    [Serializable]
    public sealed class ModbusVariable
    {
        public ModbusVariable(AddVariableCommand added)
        {
            UniqueId = added.VariableUniqueId;
            DeviceUniqueId = added.DeviceUniqueId;
            Name = added.Name;
            Type = added.Type;
            Register = added.Register;
            RegisterCount = added.RegisterCount;
            Bit = added.Bit;
            Function = added.Function;
            Period = added.Period;
            Comment = added.Comment;
            VariableAsCommand = added.VariableAsCommand;
            ByChanging = added.ByChanging;
        }

        public Guid UniqueId { get; }

        public Guid DeviceUniqueId { get; }

        public string Name { get; set; }

        public VariableType Type { get; set; }

        public uint Register { get; set; }

        public int RegisterCount { get; set; }

        public uint Bit { get; set; }

        public ModbusFunction Function { get; set; }

        /// <summary>Milliseconds; -1 when polling is off.</summary>
        public int Period { get; set; }

        public string Comment { get; set; }

        public Guid VariableAsCommand { get; set; }

        public bool ByChanging { get; set; }

        /// <summary>The variable as the command that added it would carry it now.</summary>
        public AddVariableCommand ToCommand() => new AddVariableCommand(UniqueId, Name, Type, Register, RegisterCount, Bit,
            Function, Period, Comment, VariableAsCommand, ByChanging, DeviceUniqueId);
    }
}
