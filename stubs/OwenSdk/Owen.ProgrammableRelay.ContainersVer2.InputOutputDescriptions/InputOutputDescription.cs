// Stand-in for the vendor library's description of an input or output described by a device container: the
// container, its mode parameter, the pin type and the map from mode values to port types.
using System;

namespace Owen.ProgrammableRelay.ContainersVer2.InputOutputDescriptions
{
    [Serializable]
    public class InputOutputDescription : InOutDescription
    {
        public int ModeParamId { get; set; }

        public VariableType PinType { get; set; }

        public ParameterMap ParameterMap { get; set; }

        public bool Equals(InputOutputIdentificator identificator)
        {
            return identificator != null && identificator.ParameterId == ParameterId && identificator.VariableIndex == VariableIndex;
        }
    }
}
