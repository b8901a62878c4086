// Stand-in for the IDE SDK's description of one input or output of a device or module.
namespace Owen.ProgrammableRelay
{
    public class InOutDescription
    {
        public int VariableIndex { get; set; }

        public string Title { get; set; }

        /// <summary>The container that holds the parameter of this input or output.</summary>
        public string ContainerName { get; set; }

        public int ParameterId { get; set; }
    }
}
