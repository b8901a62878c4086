// Stand-in for the IDE SDK's list of the Modbus functions a variable type may use; the host implements it.
using System.Collections.Generic;
using Owen.ProgrammableRelay;

namespace Owen.ExternalInterfaces.Interfaces
{
    public interface IVariableFunctionManager
    {
        IEnumerable<Rs485ReadFunction> GetReadFunctions(VariableType variableType);

        IEnumerable<Rs485WriteFunction> GetWriteFunctions(VariableType variableType);
    }
}
