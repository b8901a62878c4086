using System;
using Owen.General;

namespace MasterModbus.Domain.Events
{
    /// <summary>
    /// Raised when a new slave device has been stored.
    /// </summary>
    public sealed class SlaveDeviceAddedEvent : DomainEvent
    {
        public Guid DeviceUniqueId { get; }
        public string Name { get; }
        public int Address { get; }

        public SlaveDeviceAddedEvent(Guid deviceUniqueId, string name, int address)
        {
            DeviceUniqueId = deviceUniqueId;
            Name = name;
            Address = address;
        }
    }
}
