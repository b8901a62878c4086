// Stand-in for the host's visualization-context messages: open a saved visualization.
using CommandProcessor;
using VisualizationContext.Messages;

namespace VisualizationContext.Messages.Commands
{
    public sealed class DeserializeCommand : Command
    {
        public DeserializeCommand(byte[] data, DisplayDescriptor displayDescriptor, string devicePackageLocation, ICommandProcessor host, IEventAggregator eventAggregator)
        {
            Data = data;
            DisplayDescriptor = displayDescriptor;
            DevicePackageLocation = devicePackageLocation;
            Host = host;
            EventAggregator = eventAggregator;
        }

        public byte[] Data { get; }

        public DisplayDescriptor DisplayDescriptor { get; }

        public string DevicePackageLocation { get; }

        public ICommandProcessor Host { get; }

        public IEventAggregator EventAggregator { get; }
    }
}
