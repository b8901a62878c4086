// Stand-in for the host's visualization-context messages: a built file and the device address it is written to.
namespace VisualizationContext.Messages
{
    public sealed class DeviceResource
    {
        public DeviceResource(ushort address, byte[] resource, string name)
        {
            Address = address;
            Resource = resource;
            Name = name;
        }

        public ushort Address { get; }

        public byte[] Resource { get; }

        public string Name { get; }
    }
}
