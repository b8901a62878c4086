// Stand-in for the IDE's event that a device's Modbus start register changed (published on the event aggregator).
using System;
using CommandProcessor;

namespace ProgramRelayFbd.Messages.Events
{
    public sealed class DeviceStartModbusRegisterChangedEvent : Event
    {
        public DeviceStartModbusRegisterChangedEvent(Guid deviceInstanceUId)
        {
            DeviceInstanceUId = deviceInstanceUId;
        }

        public Guid DeviceInstanceUId { get; }
    }
}
