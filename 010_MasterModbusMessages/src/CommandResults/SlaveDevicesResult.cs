using CommandProcessor;
using MasterModbus.Messages.Commands;

namespace MasterModbus.Messages.CommandResults
{
    /// <summary>
    /// The slave devices the project keeps, and their variables, each as the command that added it would
    /// carry it now.
    /// </summary>
    public sealed class SlaveDevicesResult : CommandResult
    {
        public SlaveDeviceData[] Devices { get; }

        public AddVariableCommand[] Variables { get; }

        public SlaveDevicesResult(SlaveDeviceData[] devices, AddVariableCommand[] variables)
        {
            Devices = devices;
            Variables = variables;
        }
    }
}
