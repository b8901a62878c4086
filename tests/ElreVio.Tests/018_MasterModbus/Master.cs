using System;
using System.Collections.Generic;
using System.Linq;
using CommandProcessor;
using MasterModbus.Application;
using MasterModbus.Data;
using MasterModbus.Messages.CommandResults;
using MasterModbus.Messages.Commands;
using MasterModbus.Presentation.Adapters;

namespace ElreVio.Tests.MasterModbus
{
    /// <summary>The master's core joined as MasterModule.Initialize joins it, over a recording host.</summary>
    internal sealed class Master : ICommandProcessor, IEventAggregator
    {
        private const string DeviceDescription = "{\"DeviceFamily\":{\"DeviceInterfaces\":["
            + "{\"Name\":\"COM1\",\"DisplayName\":\"RS-485 1\",\"InterfaceType\":0,\"MaxDeviceCount\":2},"
            + "{\"Name\":\"COM2\",\"DisplayName\":\"RS-485 2\",\"InterfaceType\":0,\"MaxDeviceCount\":2},"
            + "{\"Name\":\"ETH\",\"DisplayName\":\"Ethernet\",\"InterfaceType\":1}]}}";

        public readonly List<Command> Commands = new List<Command>();
        public readonly List<Event> Events = new List<Event>();
        public readonly SlaveDeviceRepository Devices = new SlaveDeviceRepository();
        public readonly VariableModelRepository Variables = new VariableModelRepository();
        public readonly IOutputAdapter Adapter;
        public readonly SlaveDevicesComponent DeviceComponent;
        public readonly VariableComponent VariableComponent;
        public readonly UpdateVariableByRemoteService Remote;

        /// <summary>What the host answers to a layout change; null accepts it.</summary>
        public VariablesIntersectedResult Intersection;

        public Master()
        {
            var interfaces = new InterfaceRepository();
            Adapter = new OutputAdapter(this, this);
            new AddDeviceInterfaceToRepositoryService(Adapter).AddTo(interfaces);
            var getInterface = new GetInterfaceService(Devices, interfaces);
            DeviceComponent = new SlaveDevicesComponent(Devices, Adapter, Variables, getInterface);
            VariableComponent = new VariableComponent(Devices, Variables, Adapter);
            Remote = new UpdateVariableByRemoteService(Variables, Devices);
        }

        public T Last<T>() => Commands.OfType<T>().Concat(Events.OfType<T>()).Last();

        public CommandResult Handle(Command command)
        {
            Commands.Add(command);
            return command switch
            {
                GetDeviceDescriptionCommand => new DeviceDescriptionResult(DeviceDescription),
                ChangeVariableRegisterCommand => Intersection,
                _ => null
            };
        }

        public void Publish(Event @event) => Events.Add(@event);

        public IDisposable RegisterHandler(object handler) => throw new NotSupportedException();
    }
}
