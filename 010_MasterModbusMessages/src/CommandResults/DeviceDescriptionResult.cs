using CommandProcessor;

namespace MasterModbus.Messages.CommandResults
{
    /// <summary>
    /// The JSON description of the device; its DeviceFamily.DeviceInterfaces lists the links.
    /// </summary>
    public sealed class DeviceDescriptionResult : CommandResult
    {
        public string Description { get; }

        public DeviceDescriptionResult(string description)
        {
            Description = description;
        }
    }
}
