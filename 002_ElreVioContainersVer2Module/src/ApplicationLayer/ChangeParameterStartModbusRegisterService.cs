/*
 * Realigns the start Modbus register of every parameter of one device instance. The instance's
 * catalogs are grouped by their auto-parameter settings, and the host computes one start register
 * per group from the settings' start register and exponent offset. Parameters that already hold
 * that register are left alone, and each group with at least one change raises its own deferred
 * event listing the changed parameter ids.
 */
using ElreVio.ContainersVer2Module.DomainLayer;
using ElreVio.ContainersVer2Module.DomainLayer.Entities;
using Owen.DeviceContainersVer2.Entities;
using Owen.ExternalInterfaces.Interfaces;
using Owen.General;
using System;
using System.Linq;
namespace ElreVio.ContainersVer2Module.ApplicationLayer
{
    sealed class ChangeParameterStartModbusRegisterService
    {
        private readonly IParameterCatalogRepository _catalogRepository;

        private readonly IParametersContainerModuleHost _host;

        public ChangeParameterStartModbusRegisterService(IParameterCatalogRepository catalogRepository, IParametersContainerModuleHost host)
        {
            _catalogRepository = catalogRepository;
            _host = host;
        }
        public void ChangeByDeviceInstanceId(Guid deviceInstanceUId)
        {
            // Catalogs whose AutoParamSettings compare equal form one group, so the register is
            // computed once per distinct settings value.
            var catalogGroup = _catalogRepository.GetByDeviceInstanceUId(deviceInstanceUId).GroupBy(item => item.AutoParamSettings);
            foreach (IGrouping<AutoParamSettings, ParametersCatalog> group in catalogGroup)
            {
                var autoParamSettings = group.Key;
                var startModbusRegister = _host.CalculateStartModbusRegister(new AutoParamData(autoParamSettings.StartModbusRegister,
                        autoParamSettings.ExpOffset), deviceInstanceUId);
                var parameters = group.SelectMany(item => item.GetParameters())
                    .Where(item => item.StartModbusRegister != startModbusRegister).ToList();
                if (parameters.Count <= 0)
                    continue;
                foreach (Parameter parameter in parameters)
                {
                    parameter.StartModbusRegister = startModbusRegister;
                }
                // parameters is declared inside the loop, so each deferred lambda captures only
                // its own group's list.
                DomainEvents.RaiseWithDeferredCreation(() => new StartModbusRegisterChangedEvent(parameters.Select(item => item.UniqueId)));
            }
        }
    }
}
