using CommandProcessor;

namespace MasterModbus.Messages.Commands
{
    /// <summary>
    /// Asks the host for the JSON description of the device being programmed; the host answers
    /// DeviceDescriptionResult.
    /// </summary>
    public sealed class GetDeviceDescriptionCommand : Command
    {
    }
}
