using CommandProcessor;

namespace MasterModbus.Messages.Commands
{
    /// <summary>
    /// Asks the host for the slave devices and variables that the project keeps for the master; the host
    /// answers SlaveDevicesResult.
    /// </summary>
    public sealed class GetSlaveDevicesCommand : Command
    {
    }
}
