// Stand-in for the vendor library's map from the values of an input or output's mode parameter to its port types.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Owen.ProgrammableRelay.ContainersVer2.InputOutputDescriptions
{
    [Serializable]
    public class ParameterMap
    {
        public Dictionary<string, VariableType> TypeByModeValue { get; } = new Dictionary<string, VariableType>();

        public VariableType? GetTypeByModeValue(string value)
        {
            return TypeByModeValue.TryGetValue(value, out var type) ? type : (VariableType?)null;
        }

        public object GetFirstValueByType(VariableType type)
        {
            return TypeByModeValue.Where(item => item.Value == type).Select(item => item.Key).FirstOrDefault();
        }
    }
}
