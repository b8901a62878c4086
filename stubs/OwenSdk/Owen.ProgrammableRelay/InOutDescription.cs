// Stand-in for the vendor library's description of one input or output of a device: the module that makes
// its element, its parameter index and, for a module that reads them, its parameter and type description files.
using System;
using Owen.ExternalInterfaces;

namespace Owen.ProgrammableRelay
{
    [Serializable]
    public class InOutDescription : IInputOutputDescription
    {
        public string ModuleName { get; set; }

        public int ParameterId { get; set; }

        public string ParametersFileSource { get; set; }

        public string ParameterTypesFileSource { get; set; }
    }
}
