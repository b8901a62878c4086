// Stand-in for the IDE SDK's domain event of a visualization resource made for the device.
using Owen.General;

namespace Owen.ExternalInterfaces.InternalVisualization.Messages.Events
{
    public class VisualizationResourceRecordCreatedEvent : DomainEvent
    {
        public VisualizationResourceRecordCreatedEvent(ushort address, string name, byte[] data)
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
