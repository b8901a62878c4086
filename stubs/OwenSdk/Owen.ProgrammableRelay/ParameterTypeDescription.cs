// Stand-in for the vendor library's description of a parameter type, as read from a type description XML file
// (Type names the value type; a list type lists its values).
using System.Collections.Generic;

namespace Owen.ProgrammableRelay
{
    public class ParameterTypeDescription
    {
        public string Name { get; set; }

        public string DisplayName { get; set; }

        public string Type { get; set; }

        public List<ItemEnum> TypeValues { get; set; } = new List<ItemEnum>();
    }
}
