// Stand-in for the IDE SDK's resource written to the device's containers: address, name, data.
namespace Owen.ExternalInterfaces.Interfaces
{
    public class ResourceRecord
    {
        public ResourceRecord(ushort address, string name, byte[] data)
        {
            Address = address;
            Name = name;
            Data = data;
        }

        public ushort Address { get; }

        public string Name { get; }

        public byte[] Data { get; }
    }
}
