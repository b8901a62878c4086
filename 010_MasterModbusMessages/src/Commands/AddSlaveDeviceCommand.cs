using CommandProcessor;

namespace MasterModbus.Messages.Commands
{
    /// <summary>
    /// Asks the host to take in a new slave device.
    /// </summary>
    public sealed class AddSlaveDeviceCommand : Command
    {
        public SlaveDeviceData Device { get; }

        public AddSlaveDeviceCommand(SlaveDeviceData device)
        {
            Device = device;
        }
    }
}
