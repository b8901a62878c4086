using CommandProcessor;

namespace MasterModbus.Messages.Commands
{
    /// <summary>
    /// Asks the host to take the changed settings of a slave device.
    /// </summary>
    public sealed class UpdateSlaveDeviceCommand : Command
    {
        public SlaveDeviceData Device { get; }

        public UpdateSlaveDeviceCommand(SlaveDeviceData device)
        {
            Device = device;
        }
    }
}
