// Stand-in for the vendor library's description of one input or output of a device or module: the module
// that makes its element, its variable index and title, the container and parameter that hold its setting
// and, for a module that reads them, its parameter and type description files.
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

        public int VariableIndex { get; set; }

        public string Title { get; set; }

        /// <summary>The container that holds the parameter of this input or output.</summary>
        public string ContainerName { get; set; }
    }
}
