using System;
using CommandProcessor;

namespace MasterModbus.Messages.Commands
{
    /// <summary>
    /// Asks the host to drop a variable of a slave device.
    /// </summary>
    public sealed class RemoveVariableCommand : Command
    {
        public Guid VariableUniqueId { get; }

        public Guid DeviceUniqueId { get; }

        public RemoveVariableCommand(Guid variableUniqueId, Guid deviceUniqueId)
        {
            VariableUniqueId = variableUniqueId;
            DeviceUniqueId = deviceUniqueId;
        }
    }
}
