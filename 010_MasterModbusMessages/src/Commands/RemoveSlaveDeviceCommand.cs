using System;
using CommandProcessor;

namespace MasterModbus.Messages.Commands
{
    /// <summary>
    /// Asks the host to drop a slave device with its variables.
    /// </summary>
    public sealed class RemoveSlaveDeviceCommand : Command
    {
        public Guid DeviceUniqueId { get; }

        public RemoveSlaveDeviceCommand(Guid deviceUniqueId)
        {
            DeviceUniqueId = deviceUniqueId;
        }
    }
}
