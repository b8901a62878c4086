/*
 * Bundles register, register count, bit, Modbus function and variable type for
 * IOutputAdapter.ChangeVariableRegister. ValidateVariableAddressIntersectingProcessor builds it
 * only once every nullable value in the chain result is set.
 */
using MasterModbus.Domain;
namespace MasterModbus.Application.BoundaryDataObjects
{
    public class VariableValidatingData
    {
        public uint Register { get; }
        public int RegisterCount { get; }
        public uint Bit { get; }
        public ModbusFunction Function { get; }
        public VariableType VariableType { get; }

        public VariableValidatingData(uint register, int registerCount, uint bit, ModbusFunction function, VariableType variableType)
        {
            Register = register;
            RegisterCount = registerCount;
            Bit = bit;
            Function = function;
            VariableType = variableType;
        }
    }
}
