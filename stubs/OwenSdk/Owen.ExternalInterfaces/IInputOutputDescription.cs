// Stand-in for the IDE SDK's description of one input or output of the device, handed to a module's CreateModel.
namespace Owen.ExternalInterfaces
{
    public interface IInputOutputDescription
    {
        int ParameterId { get; }

        string ParametersFileSource { get; }

        string ParameterTypesFileSource { get; }
    }
}
