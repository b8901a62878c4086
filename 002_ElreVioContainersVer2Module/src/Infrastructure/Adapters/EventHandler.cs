using CommandProcessor;
using ElreVio.ContainersVer2Module.ApplicationLayer;
using ElreVio.ContainersVer2Module.DomainLayer;
using Owen.ExternalInterfaces.Interfaces;
using ProgramRelayFbd.Messages.Events;

namespace ElreVio.ContainersVer2Module.Infrastructure.Adapters
{
    /// <summary>
    /// Handles the host's events: when a device's Modbus start register changes, the start register
    /// of its parameters is worked out again. Other events are ignored.
    /// </summary>
    internal sealed class EventHandler : IEventHandler
    {
        private readonly ChangeParameterStartModbusRegisterService _changeStartModbusRegisterService;

        public EventHandler(IParametersContainerModuleHost host, IParameterCatalogRepository parameterCatalogRepository)
        {
            _changeStartModbusRegisterService = new ChangeParameterStartModbusRegisterService(parameterCatalogRepository, host);
        }

        public void Handle(Event @event)
        {
            if (@event is DeviceStartModbusRegisterChangedEvent startModbusRegisterChanged)
            {
                _changeStartModbusRegisterService.ChangeByDeviceInstanceId(startModbusRegisterChanged.DeviceInstanceUId);
            }
        }
    }
}
