using MasterModbus.Domain;

namespace MasterModbus.Application.Variables
{
    /// <summary>
    /// The values the validation stages accepted; a value left null is not changed.
    /// </summary>
    public sealed class ChangeValueCommandResult
    {
        public string Name { get; set; }
        public uint? Register { get; set; }
        public uint? Bit { get; set; }
        public ModbusFunction? Function { get; set; }
        public int? RegisterCount { get; set; }
        public VariableType? VariableType { get; set; }
    }
}
