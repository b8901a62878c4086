// Stand-in for the vendor library's identity of a container-described input or output: its parameter index and variable index.
using System;

namespace Owen.ProgrammableRelay.ContainersVer2.InputOutputDescriptions
{
    [Serializable]
    public class InputOutputIdentificator
    {
        public InputOutputIdentificator(int parameterId, int variableIndex)
        {
            ParameterId = parameterId;
            VariableIndex = variableIndex;
        }

        public int ParameterId { get; }

        public int VariableIndex { get; }
    }
}
