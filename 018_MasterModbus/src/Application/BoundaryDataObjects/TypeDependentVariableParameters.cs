/*
 * Pairs a VariableType with a ModbusFunction and serves as the return type of
 * IOutputAdapter.ChangeVariableType.
 */
using MasterModbus.Domain;
namespace MasterModbus.Application.BoundaryDataObjects
{
    public sealed class TypeDependentVariableParameters
    {
        public VariableType Type { get; }
        public ModbusFunction Function { get; }

        public TypeDependentVariableParameters(VariableType type, ModbusFunction function)
        {
            Type = type;
            Function = function;
        }
    }
}
