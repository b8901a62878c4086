// Stand-in for the IDE SDK's place of a parameter: its container and its id there.
namespace Owen.ProgrammableRelay.ContainersVer2
{
    public sealed class ParameterLocation
    {
        public ParameterLocation(string containerName, int parameterId)
        {
            ContainerName = containerName;
            ParameterId = parameterId;
        }

        public string ContainerName { get; }

        public int ParameterId { get; }
    }
}
