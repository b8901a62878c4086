using System;
using Owen.General;

namespace MasterModbus.Domain.Events
{
    /// <summary>
    /// Raised when a slave device and its variables have been removed.
    /// </summary>
    public sealed class SlaveDeviceRemovedEvent : DomainEvent
    {
        public Guid DeviceUniqueId { get; }

        public SlaveDeviceRemovedEvent(Guid deviceUniqueId)
        {
            DeviceUniqueId = deviceUniqueId;
        }
    }
}
