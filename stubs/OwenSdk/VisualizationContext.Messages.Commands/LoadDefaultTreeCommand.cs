// Stand-in for the host's visualization-context messages: make a new visualization for the display.
using CommandProcessor;
using VisualizationContext.Messages;

namespace VisualizationContext.Messages.Commands
{
    public sealed class LoadDefaultTreeCommand : Command
    {
        public LoadDefaultTreeCommand(DisplayDescriptor displayDescriptor, ICommandProcessor host, IEventAggregator eventAggregator, string devicePackageLocation)
        {
            DisplayDescriptor = displayDescriptor;
            Host = host;
            EventAggregator = eventAggregator;
            DevicePackageLocation = devicePackageLocation;
        }

        public DisplayDescriptor DisplayDescriptor { get; }

        public ICommandProcessor Host { get; }

        public IEventAggregator EventAggregator { get; }

        public string DevicePackageLocation { get; }
    }
}
